/*
 * Shows a long vertical list with a small pool of recycled item objects. OnEnable copies the
 * public value array into a list and calls init. init sizes the content to item height times the
 * number of entries and builds or reuses showCount pooled items. Each Update compares the
 * content's y against a reference position. Moving more than half an item past it rotates one
 * pooled object from head to tail, or back, shifts the reference by one item height and re-fills
 * the moved object. objectPool and itemIndex stay parallel: pool entry i shows row itemIndex[i],
 * and the indexes stay consecutive.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using System;

[RequireComponent(typeof(RectTransform), typeof(ScrollRect))]
[RequireComponent(typeof(RectTransform), typeof(ScrollRect), typeof(CanvasRenderer))]
public class VerticalScrollView : MonoBehaviour {

    public GameObject itemPrefab;
    public RectTransform contentRect;
    Vector3 preContentPos;

    /// <summary>
    /// Zero marks the value as not yet computed; the prefab height is read on first use and cached.
    /// </summary>
    float _itemHalfH = 0;

    private float itemHalfH
    {
        get
        {
            if (_itemHalfH == 0)
            {
                _itemHalfH = (itemPrefab.GetComponent<RectTransform>().rect.height) * 0.5f;
            }

            return _itemHalfH;
        }
    }
    float _itemHeight = 0;

    private float itemHeight
    {
        get
        {
            if (_itemHeight == 0)
            {
                _itemHeight = itemPrefab.GetComponent<RectTransform>().rect.height;
            }

            return _itemHeight;
        }
    }
    int showCount;
    List<int> itemIndex = new List<int>();
    List<RectTransform> objectPool = new List<RectTransform>();

    /// <summary>
    /// The first pooled object, which always shows the lowest row index in itemIndex; null when the
    /// pool is empty.
    /// </summary>
    private RectTransform headObject
    {
        get
        {
            if (objectPool.Count != 0)
            {
                return objectPool[0];
            }
            else
            {
                return null;
            }
        }
    }

    private RectTransform tailObject
    {
        get
        {
            if (objectPool.Count != 0)
            {
                return objectPool[objectPool.Count - 1];
            }
            else
            {
                return null;
            }
        }
    }
    //캐싱
    RectTransform _mRect = null;

    private RectTransform mRect
    {
        get
        {
            if (_mRect == null)
            {
                _mRect = GetComponent<RectTransform>();
            }

            return _mRect;
        }
    }
    ScrollRect _mScrollRect = null;

    private ScrollRect mScrollRect
    {
        get
        {
            if (_mScrollRect == null)
            {
                _mScrollRect = GetComponent<ScrollRect>();
            }

            return _mScrollRect;
        }
    }

    float _halfH = 0;

    private float halfH
    {
        get
        {
            if (_halfH == 0)
            {
                _halfH = mRect.rect.height * 0.5f;
            }

            return _halfH;
        }
    }

    float indexNormalized(int _index)
    {
        return (float)_index / list.Count;
    }

    List<string> list = new List<string>();

    /// <summary>
    /// showCount is visible rows plus four, capped at the entry count. Example: a 800-high viewport
    /// with 100-high items gives round(8)+4 = 12, or 5 if the list has only 5 entries.
    /// </summary>
    void init(List<string> _list)
    {
        list = _list;

        //아이템 설정
        RectTransform itemRect = new RectTransform();
        if (itemPrefab.GetComponent<RectTransform>())
        {
            itemRect = itemPrefab.GetComponent<RectTransform>();
        }
        else
        {
            Debug.Log("Error : 아이템에 RectTransform 없음!");
            return;
        }

    //화면에 보여지는 오브젝트 갯수를 설정
        showCount = Mathf.Min(list.Count, Mathf.RoundToInt(mRect.rect.height / itemRect.rect.height) + 4);
        // The content height covers every row. For example, 50 rows of height 100 make the content
        // 5000 high, so the scrollbar reflects the full list while only showCount objects exist.
        contentRect.sizeDelta = new Vector2(itemRect.rect.width, itemRect.rect.height * list.Count);
        // Normalized position 1 is the top, so the view starts at row 0, matching itemIndex
        // 0..showCount-1.
        mScrollRect.verticalNormalizedPosition = 1;

        // The reference point is the content y plus half the viewport height; onMovedCheck
        // measures scrolling against it.
        preContentPos = new Vector3(contentRect.localPosition.x, contentRect.localPosition.y + mRect.rect.height * 0.5f, contentRect.localPosition.z);

        itemIndex.Clear();

        for (int i = 0; i < showCount; i++)
        {
            itemIndex.Add(i);
        }


        // The pool is built only on the first call. Later calls reuse the first showCount
        // children, so showCount must not exceed the pool size created first.
        if (objectPool.Count == 0)
        {
            for (int i = 0; i < showCount; i++)
            {
                GameObject item = Instantiate(itemPrefab) as GameObject;
                RectTransform itemRect2 = item.GetComponent<RectTransform>();
                itemRect2.name = string.Format("item_{0}", itemIndex[i]);
                itemRect2.transform.SetParent(contentRect.transform);
                itemRect2.transform.localPosition = Vector3.zero;
                itemRect2.transform.localScale = new Vector3(1, 1, 1);
                objectPool.Add(itemRect2);

                itemSetPosition(objectPool[i], itemIndex[i]);
            }
        }
        else
        {
            for (int i = 0; i < showCount; i++)
            {
                RectTransform itemRect2 = contentRect.transform.GetChild(i).GetComponent<RectTransform>();
                itemRect2.name = string.Format("item_{0}", itemIndex[i]);
                itemSetPosition(objectPool[i], itemIndex[i]);
            }

        }

        allItemReset();
    }

    public void allItemReset()
    {
        for (int i = 0; i < showCount; i++)
        {
            itemSetting(objectPool[i], itemIndex[i]);
        }
    }

    void onMovedCheck()
    {
        // Half an item height is the threshold. Upward motion past it recycles the top object to
        // the bottom, and downward motion past it does the reverse.
        if (contentRect.localPosition.y > preContentPos.y + itemHalfH)
        {
            //tail로
			HeadToTail ();
		} else if (contentRect.localPosition.y < preContentPos.y - itemHalfH) {
			//head로
			TailToHead ();
		}
    }

    void HeadToTail()
    {
        // The rotation stops at the list end. With 50 entries and a tail index of 49, 50 <= 50
        // returns without moving anything.
        if (list.Count <= itemIndex[itemIndex.Count - 1] + 1)
        {
            return;
        }
        // Moving element 0 to the end and removing it keeps the pool and index lists aligned in
        // length and order.
        objectPool.Add(objectPool[0]);
        objectPool.RemoveAt(0);

        itemIndex.Add(itemIndex[itemIndex.Count - 1] + 1);
        itemIndex.RemoveAt(0);
        // Shifting the reference by a full item height means another half-item of movement is
        // needed before the next rotation.
        preContentPos.Set(preContentPos.x, preContentPos.y + itemHeight, preContentPos.z);

        int move_idx = objectPool.Count - 1;
        itemSetting(objectPool[move_idx], itemIndex[move_idx]);
    }

    void TailToHead()
    {
        // The rotation stops when the head already shows row 0.
        if (0 >= itemIndex[0])
        {
            return;
        }
        objectPool.Insert(0, objectPool[objectPool.Count - 1]);
        objectPool.RemoveAt(objectPool.Count - 1);
        itemIndex.Insert(0, itemIndex[0] - 1);
        itemIndex.RemoveAt(itemIndex.Count - 1);
        preContentPos.Set(preContentPos.x, preContentPos.y - itemHeight, preContentPos.z);

        itemSetting(objectPool[0], itemIndex[0]);
    }

    void itemSetting(RectTransform _item, int _index)
    {
        itemSetPosition(_item, _index);
        SetItem(_item, _index);
    }

    /// <summary>
    /// This places row centres downward from the content's vertical middle. Example: content height
    /// 5000, item height 100, index 3 gives 2500 - (300 + 50) = 2150.
    /// </summary>
    void itemSetPosition(RectTransform _item, int _index)
    {
        //content의 절반 - (item의 위치 + item절반)
        float contentHalfHeight = contentRect.rect.height * 0.5f;
        float itemPos = itemHeight * _index;
        float itemHalfHeight = itemHeight * 0.5f;

        float endResult = contentHalfHeight - (itemPos + itemHalfHeight);

        _item.localPosition = new Vector3(_item.localPosition.x, endResult, _item.localPosition.z);
    }

    void itemSetName(RectTransform _item, int _index)
    {
        _item.name = string.Format("item_{0}", _index);
    }

    void SetItem(RectTransform _item, int _index)
    {
        // Only the object named ScrollRect_avatar fills row content, through
        // CsView_Avatar.view_setting with the row index. Other lists are only repositioned.
        if (this.gameObject.name == "ScrollRect_avatar")
        {
            CsView_Avatar csv = _item.GetComponent<CsView_Avatar>();
            csv.view_setting (_index);
        }
    }

    void OnEnable()
    {
        List<string> los = new List<string>();

        // Only the number of entries in value is used by this class; the strings themselves are
        // never read.
        for (int i = 0; i < value.Length; i ++) {
            los.Add (value [i]);
        }

        init(los);
    }

    /// <summary>
    /// Scrolling is detected by polling the content position every frame rather than through
    /// ScrollRect events.
    /// </summary>
    void Update()
    {
        onMovedCheck();
    }

    public string[] value;
}
