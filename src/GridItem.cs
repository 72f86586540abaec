/*
 * Base view for one grid cell. Init binds a GridItemEnum and shows or hides the image, and
 * GetAward logs which kind was collected; subclasses add the actual reward.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Threading.Tasks;

public class GridItem : MonoBehaviour
{
    protected GridItemEnum bindGridItemEnum;//格子绑定的Eunm
    public Sprite[] gridEumSprites;
    public Image item_image;
    public virtual void Init(GridItemEnum bindGridItemEnum)
    {
        this.bindGridItemEnum = bindGridItemEnum;
        refreshView();
    }

    /// <summary>
    /// Sprites are indexed by enum value minus one, so gridEumSprites must start with the sprite
    /// for value 1. Null hides the image instead.
    /// </summary>
    void refreshView()
    {
        if (this.bindGridItemEnum == GridItemEnum.Null)
        {
            item_image.enabled = false;
        }
        else
        {
            item_image.enabled = true;
            item_image.sprite = gridEumSprites[((int)this.bindGridItemEnum - 1)];
        }
    }

    public virtual async System.Threading.Tasks.Task GetAward()
    {

        if (this.bindGridItemEnum == GridItemEnum.Null)
        {
            return;
        }

        switch (this.bindGridItemEnum)
        {
            case GridItemEnum.Rolden:
                Debug.Log("领取金色能量");
                break;
            case GridItemEnum.Green:
                Debug.Log("领取绿色能量");
               
                break;
            case GridItemEnum.Redpacket:
                Debug.Log("领取惊喜红包");
               
                break;
            default:
                break;
        }

    }

}
