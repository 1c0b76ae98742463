using UnityEngine;
using UnityEngine.Purchasing;
using System;
using System.Collections;
public class Purchaser : MonoBehaviour, IStoreListener
{
    private IStoreController m_StoreController; 
    private IExtensionProvider m_StoreExtensionProvider;

    public CsGameManager cgm;
	private string item_id;
	private string json;
	private string gem100 = "gem_100";
	private string gem300 = "gem_300";
	private string gem1000 = "gem_1000";
	private string gem2000 = "gem_2000";
	private string gem3000 = "gem_3000";
	private string gem7500 = "gem_7500";
	private string gem15000 = "gem_15000";
	private string avatar_5 = "avatar_5";
	void Start()
	{
		if (m_StoreController == null)
		{
			InitializePurchasing();
		}
	}

	public void InitializePurchasing() 
	{
		if (IsInitialized())
		{
			return;
		}

		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		// 소모성

		builder.AddProduct(gem100, ProductType.Consumable, new IDs(){{  gem100, GooglePlay.Name},});
		builder.AddProduct(gem300, ProductType.Consumable, new IDs(){{  gem300, GooglePlay.Name},});
		builder.AddProduct(gem1000, ProductType.Consumable, new IDs(){{  gem1000, GooglePlay.Name},});
		builder.AddProduct(gem2000, ProductType.Consumable, new IDs(){{  gem2000, GooglePlay.Name},});
		builder.AddProduct(gem3000, ProductType.Consumable, new IDs(){{  gem3000, GooglePlay.Name},});
		builder.AddProduct(gem7500, ProductType.Consumable, new IDs(){{  gem7500, GooglePlay.Name},});
		builder.AddProduct(gem15000, ProductType.Consumable, new IDs(){{  gem15000, GooglePlay.Name},});
		builder.AddProduct(avatar_5, ProductType.Consumable, new IDs(){{  avatar_5, GooglePlay.Name},});

		UnityPurchasing.Initialize(this, builder);
	}

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyConsumable(string gem)
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
		BuyProductID(gem);
    }

    public void BuyNonConsumable()
    {
    }

    public void BuySubscription()
    {
    }


    private void BuyProductID(string productId)
    {
        try
        {
            // If Purchasing has been initialized ...
            if (IsInitialized())
            {
				// ... look up the Product reference with the general product identifier and the Purchasing 
				// system's products collection.
				Product product = m_StoreController.products.WithID(productId);

				// If the look up found a product for this device's store and that product is ready to be sold ... 
				if (product != null && product.availableToPurchase)
				{
					// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
					// asynchronously.
					m_StoreController.InitiatePurchase(product);
				}
				else
				{
				}
            }
            // Otherwise ...
			else
			{
				Debug.Log("BuyProductID FAIL. Not initialized.");
			}
        }
        catch (Exception e)
        {
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
        }
    }
		

    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            return;
        }

		// in-app
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) =>  {
				// The first phase of restoration. If no more responses are received on ProcessPurchase then 
				// no purchases are available to be restored.

            });
        }
        // Otherwise ...
        else
        {
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
    }



    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) 
    {
		if (String.Equals(args.purchasedProduct.definition.id,  gem100, StringComparison.Ordinal))
		{
			item_id = gem100;
			CsManager.GetInstance ().user.gem += 200;
			CsManager.GetInstance ().userInfo_save ();
		}

		else if (String.Equals(args.purchasedProduct.definition.id,  gem300, StringComparison.Ordinal))
		{
			item_id = gem300;
			CsManager.GetInstance ().user.gem += 600;
			CsManager.GetInstance ().userInfo_save ();
		}
		else if (String.Equals(args.purchasedProduct.definition.id,  gem1000, StringComparison.Ordinal))
		{
			item_id = gem1000;
			CsManager.GetInstance ().user.gem += 2000;
			CsManager.GetInstance ().userInfo_save ();
		}
		else if(String.Equals(args.purchasedProduct.definition.id,  gem2000, StringComparison.Ordinal))
		{
			item_id = gem2000;
			CsManager.GetInstance ().user.gem += 4000;
			CsManager.GetInstance ().userInfo_save ();
		}
		else if(String.Equals(args.purchasedProduct.definition.id,  gem3000, StringComparison.Ordinal))
		{
			item_id = gem3000;
			CsManager.GetInstance ().user.gem += 6000;
			CsManager.GetInstance ().userInfo_save ();
		}
		else if(String.Equals(args.purchasedProduct.definition.id,  gem7500, StringComparison.Ordinal))
		{
			item_id = gem7500;
			CsManager.GetInstance ().user.gem += 15000;
			CsManager.GetInstance ().userInfo_save ();
		}
		else if(String.Equals(args.purchasedProduct.definition.id,  gem15000, StringComparison.Ordinal))
		{
			item_id = gem15000;
			CsManager.GetInstance ().user.gem += 30000;
			CsManager.GetInstance ().userInfo_save ();
		}
		else if(String.Equals(args.purchasedProduct.definition.id,  avatar_5, StringComparison.Ordinal))
		{
			cgm.avatar_5_buy ();
		}
		cgm.loading.SetActive (false);
		return PurchaseProcessingResult.Complete;
    }
	void inapp(){
		StartCoroutine ("chk");
	}

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
		cgm.loading.SetActive (false);
    }
		
	IEnumerator chk() {
		string urlJson = "http://203.0.113.10/onepunch_w/onepunch_w.php";
		WWWForm form = new WWWForm();
		form.AddField("select", "inapp");
		form.AddField("id", Social.localUser.id);
		form.AddField("item_id", item_id);
		form.AddField("test_json", json);
		WWW www = new WWW(urlJson,form);
		float wwwTime = 0.0f;
		while (!www.isDone) {
			if (wwwTime < 10.0f) {
				wwwTime += Time.deltaTime;
			} else {
				www.Dispose ();
				www = null;
				Resources.UnloadUnusedAssets ();
				GC.Collect ();
				yield break;
			}
			yield return true;
		}
		if (www.error != null) {
			www.Dispose ();
			www = null;
			Resources.UnloadUnusedAssets ();
			GC.Collect ();
		}
	}
}
