/*
 * Builds one grid per recommendation entry, skipping any entry whose name contains this app's
 * product name, and orders the grids by each entry's order.
 */
using UnityEngine;

public class RecommendPanel : BaseUI
{
    public GameObject Grid;
    public Transform GridPanent;
    public override string UIPrefabName { get; }

    public override string UIDescribe { get; }

    public override void Init()
    {
        base.Init();

        Debug.Log(Application.productName);
        for (int i = 0; i < RecommendTool.Get._recommendDataModel.data.Count; i++)
        {
            var data = RecommendTool.Get._recommendDataModel.data[i];
            if (!data.name.Contains(Application.productName))
            {
                GameObject grid = Instantiate(Grid, GridPanent);
                // The index i is passed unchanged so that the icon stays matched to its iconList
                // entry even when earlier entries were skipped.
                grid.GetComponent<RecommendGrid>().SetData(RecommendTool.Get.iconList[i], data.name, data.size, data.players_number, data.user_comment, data.download_url,i);
                grid.transform.SetSiblingIndex(data.order - 1);
            }

        }
    }
}
