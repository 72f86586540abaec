/*
 * Holds the recommendation list and loads its icons. AnalysisData stores the model and shows or
 * hides the menu's recommend button when GameManager.IsGoMain is set. It then creates one
 * HttpControl per entry, tagged with its index. If the list is not empty, it starts
 * HttpTextureRank to fetch them. Each finished texture goes into iconList at that index and is
 * announced through IconEvent.
 */
using System;
using UnityEngine;

public class RecommendTool :UnityDoDesSingle<RecommendTool>
{
    public RecommendDataModel _recommendDataModel;


    private bool isWancheng;

    private HttpControl[] getIconList;

    public Texture[] iconList;

    public Action<int, Texture> IconEvent;
    public bool IsOpenRecommend
    {
        get { return _recommendDataModel != null && _recommendDataModel.data.Count > 0; }
    }


    public void InitWebData()
    {
    }

    private void AnalysisData(RecommendDataModel dataModel)
    {
        _recommendDataModel = dataModel;
        if(GameManager.IsGoMain)
        {
            UnityDoDesSingle<UIManager>.Get.GetPanel<MenuPanel>().recommend.gameObject.SetActive(
            IsOpenRecommend);
        }
       
        Debug.Log(dataModel);
        // data must not be null, since its Count is read without a check. Both arrays are sized to
        // the entry count, so the index each HttpControl carries is also its slot in iconList.
        getIconList = new HttpControl[_recommendDataModel.data.Count];
        iconList = new Texture[_recommendDataModel.data.Count];
        for (int i = 0; i < _recommendDataModel.data.Count; i++)
        {
            var control = new HttpControl(_recommendDataModel.data[i].icon_url, i);
            control.incident.TextureCompleted = (index, texture) =>
            {
                iconList[index] = texture;
              
                IconEvent?.Invoke(index, texture);
            };
            getIconList[i] = control;
        }

        if (IsOpenRecommend)
        {
            StartCoroutine(UnityDoDesSingle<HttpTool>.Get.HttpTextureRank(() =>
            { 
                Debug.Log("头像都获取完毕");
                isWancheng = true;
            }, getIconList));
        }
    }
}
