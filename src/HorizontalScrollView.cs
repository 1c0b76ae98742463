/*
 * Recycles a small pool of item objects along a horizontal scroll list, so only a window of
 * entries exists at any time. On enable, the strings in testList become the list, and init sizes
 * the content to one item width per entry, then creates or reuses showCount objects for indices 0
 * to showCount-1. Each frame the content's x is compared with preContentPos. Past half an item
 * width, one object moves from one end of the pool to the other and is rebuilt for its new index.
 * objectPool and itemIndex stay parallel: entry i of each describes the same object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[RequireComponent(typeof(RectTransform), typeof(ScrollRect), typeof(CanvasRenderer))]
[RequireComponent(typeof(Mask), typeof(Image))]
public class HorizontalScrollView : MonoBehaviour {

    public GameObject	itemPrefab;
    public RectTransform contentRect;

    List<int> itemIndex = new List<int>();
    List<RectTransform> objectPool = new List<RectTransform>();

    /// <summary>
    /// Cached on first read, with zero meaning not yet computed.
    /// </summary>
    private float itemHalfW {
        get {
            if(_itemHalfW == 0.0f) {
                _itemHalfW = itemPrefab.GetComponent<RectTransform>().rect.width * 0.5f;
            }
            return _itemHalfW;
        }
    }
    private float itemWidth {
        get {
            if(_itemWidth == 0.0f) {
                _itemWidth = itemPrefab.GetComponent<RectTransform>().rect.width;
            }
            return _itemWidth;
        }
    }

    /// <summary>
    /// Null on an empty pool.
    /// </summary>
    private RectTransform headObject {
        get {
            if(objectPool.Count == 0)
                return null;
            return objectPool[0];
        }
    }
    private RectTransform tailObject {
        get {
            if(objectPool.Count == 0)
                return null;
            return objectPool[objectPool.Count - 1];
        }
    }

    private RectTransform mRect {
        get {
            if(_mRect == null) {
                _mRect = GetComponent<RectTransform>();
            }
            return _mRect;
        } 
    }

    private ScrollRect mScrollRect {
        get {
            if(_mScrollRect == null) {
                _mScrollRect = GetComponent<ScrollRect>();
            }
            return _mScrollRect;
        }
    }

    private float halfW {
        get {
            if(_halfW == 0.0f) {
                _halfW = mRect.rect.width * 0.5f;
            }
            return _halfW;
        }
    }

    /// <summary>
    /// Position of an index as a fraction of the list, e.g. index 3 of 10 gives 0.3.
    /// </summary>
    private float indexNormalized(int _index) { return   (float)_index / list.Count; }

    /// <summary>
    /// Reference x for swap checks; it moves one item width per swap.
    /// </summary>
    Vector3     preContentPos;
    float       _itemHalfW;
    float       _itemWidth;
    List<string> list = new List<string>();
    int			showCount;
    RectTransform _mRect  = null;
    ScrollRect _mScrollRect = null;
    float _halfW;

    public string[] testList;

    // Use this for initialization
    void init(List<string> _list) {
        list = _list;
        RectTransform rect = new RectTransform();
        if(itemPrefab.GetComponent<RectTransform>()) {
            rect = itemPrefab.GetComponent<RectTransform>();
        } else {
            Debug.Log("Error : 아이템에 RectTransform 없음!");
            return;
        }
        // Enough objects to cover the viewport plus spares, capped by the list size. For example,
        // an 800-wide viewport with 200-wide items gives round(4)+4 = 8, and a list of 5 then
        // gives 5.
        showCount = Mathf.Min(list.Count, Mathf.RoundToInt(mRect.rect.width / rect.rect.width) + 4);

        contentRect.sizeDelta = new Vector2(rect.rect.width * list.Count, rect.rect.height);
        mScrollRect.horizontalNormalizedPosition = 0.0f;
        // Starts the reference half a viewport to the left of the content's current x.
        preContentPos = new Vector3(contentRect.localPosition.x - mRect.rect.width * 0.5f, contentRect.localPosition.y, contentRect.localPosition.z);

        itemIndex.Clear();
        for(int i = 0; i < showCount; i++) {
            itemIndex.Add(i);
        }

        if(objectPool.Count == 0) {
            for(int i = 0; i < showCount; i++) {
                GameObject _obj = Instantiate(itemPrefab);
                RectTransform _rect = _obj.GetComponent<RectTransform>();
                _rect.name = string.Format("item_{0}", itemIndex[i]);
                _rect.transform.SetParent(contentRect.transform);
                _rect.transform.localPosition = Vector3.zero;
                _rect.transform.localScale = new Vector3(1, 1, 1);
                objectPool.Add(_rect);
                itemSetPosition(objectPool[i], itemIndex[i]);
            }
        } else {
            // On later enables the existing pool is kept and only moved back to indices 0 and up.
            for(int i = 0; i < showCount; i++) {
                RectTransform _rect = contentRect.GetChild(i).GetComponent<RectTransform>();
                _rect.name = string.Format("item_{0}", itemIndex[i]);
                itemSetPosition(objectPool[i], itemIndex[i]);
            }
        }

        allItemReset();
    }

    public void allItemReset() {
        for(int i = 0; i < showCount; i++) {
            itemSetting(objectPool[i], itemIndex[i]);
        }
    }

    void onMovedCheck() {
        // Content moving right reveals earlier entries, so the tail object is moved to the front.
        if(contentRect.localPosition.x > preContentPos.x + itemHalfW) {
            TailToHead();
        } else if(contentRect.localPosition.x < preContentPos.x - itemHalfW) {
            HeadToTail();
        }
    }

    void HeadToTail() {
        // Stops at the list end, e.g. with 10 entries and a last index of 9, since 10 <= 10.
        if(list.Count <= itemIndex[itemIndex.Count - 1] + 1) {
            return;
        }
        // Adding the head and then removing index 0 rotates it to the tail, keeping the pool's
        // order matched to itemIndex.
        objectPool.Add(objectPool[0]);
        objectPool.RemoveAt(0);
        itemIndex.Add(itemIndex[itemIndex.Count - 1] + 1);
        itemIndex.RemoveAt(0);

        // Shifting the reference by a full item means the next swap needs another item width of
        // travel.
        preContentPos.Set(preContentPos.x - itemWidth, preContentPos.y, preContentPos.z);

        int lastIndex = objectPool.Count - 1;
        itemSetting(objectPool[lastIndex], itemIndex[lastIndex]);
    }

    void TailToHead() {

        // Stops once the first shown index is 0.
        if(0 >= itemIndex[0]) {
            return;
        }

        objectPool.Insert(0, objectPool[objectPool.Count - 1]);
        objectPool.RemoveAt(objectPool.Count - 1);

        itemIndex.Insert(0, itemIndex[0] - 1);
        itemIndex.RemoveAt(itemIndex.Count - 1);
        preContentPos.Set(preContentPos.x + itemWidth, preContentPos.y, preContentPos.z);

        itemSetting(objectPool[0], itemIndex[0]);
    }

    void itemSetting(RectTransform _item, int _index) {
        itemSetPosition(_item, _index);
        itemSetName(_item, _index);
        SetItem(_item, _index);
    }

    void itemSetPosition(RectTransform _item, int _index) {
        float _mW = contentRect.rect.width * 0.5f;
        float _cW = itemWidth * _index;
        float _iW = itemWidth * 0.5f;
        // The x position is width*index + width/2 minus half the content width. With 10 items 200
        // wide, the content is 2000, so index 0 sits at -900 and index 9 at 900, measured from the
        // content's center.
        float result = _mW - (_cW + _iW);
        _item.localPosition = new Vector3(-result, _item.localPosition.y, _item.localPosition.z);
    }

    void itemSetName(RectTransform _item, int _index) {
        _item.name = string.Format("item_{0}", _index);
    }

    void SetItem(RectTransform _item, int _index) {
        // Only the object with this name fills item views; any other is only moved and renamed.
        if(gameObject.name == "ScrollRect_weapon") {
            CsView_Weapon _view = _item.GetComponent<CsView_Weapon>();
            _view.view_setting(_index);
        }
    }

    void OnEnable() {
        List<string> _list = new List<string>();
        for(int i = 0; i < testList.Length; i++) {
            _list.Add(testList[i]);
        }
        init(_list);
    }

    // Update is called once per frame
    void Update() {
        // At most one swap per frame, so a large jump catches up over several frames.
        onMovedCheck();
    }
}
