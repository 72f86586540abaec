using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OrderItem : MonoBehaviour
{
    public Text num_text;
    public Text name_text;
    public Image icon;
    public Slider slider;

    private int bindItemId;  //绑定id唯一找要对应item

    /// <summary>
    /// Read from the current order on every refresh, so rebuilt or doubled targets show. It is 0
    /// before Init.
    /// </summary>
    private int NeedNum
    {
        get
        {
            if (bindItemId==0)
            {
                return 0;
            }
            return OrderControl.GetCurrOrder()[bindItemId];
        }
    }

    void Start()
    {
    }

    /// <summary>
    /// 初始化订单
    /// </summary>
    /// <param name="binditemid">绑定物品id</param>
    /// <param name="havenum">当前拥有数量</param>
    public void Init(int binditemid, int havenum)
    {
        bindItemId = binditemid;
        // The id must exist in itemConfig. The icon takes the sprite's native size.
        icon.sprite = Resources.Load<Sprite>(OrderDataConfig.itemConfig[binditemid].IconPath);
        icon.SetNativeSize();
        Refresh(havenum);
    }

    /// <summary>
    /// 刷新订单
    /// </summary>
    /// <param name="havenum">拥有数量</param>
    public void Refresh(int havenum)
    {
        num_text.text = $"{havenum}/{NeedNum}";
        // maxValue is set before value so havenum is not clamped to the previous maximum.
        slider.maxValue = NeedNum;
        slider.value = havenum;
    }
}
