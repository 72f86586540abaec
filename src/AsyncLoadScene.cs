/*
 * Runs the startup screen. Awake may initialize X1Tool, and Start either calls Init directly or,
 * when X1Config.ISX1Banned is set, hands Init to a riskCallback built around yichang. Init sets up
 * logging and the ad SDK, starts loading the main scene, then either opens an HttpTool session
 * with the saved token or registers first, and finally asks an Android Java class for a flag.
 * LoadScene keeps the new scene hidden until the slider tween finishes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AsyncLoadScene : MonoBehaviour {
    AsyncOperation async;
    public Slider progressValue;
    public GameObject yichang;

    private void Awake() {
        if (UnityDoDesSingle<ATSDKManager>.Get.TopOnOptimize_SW) {
            X1Tool.Init(Tool.GetActivity()); //此位置不能修改
        }
    }

    void Start() {
        if (X1Config.ISX1Banned) {
            X1Tool.IsRiskUser(new riskCallback(yichang, Init));

        } else {
            Init();
        }
    }

    private void Init() {
        Debug.Log("游戏名字" + Application.productName);
        // Logging stays on only when the channel name equals the literal checked here; any other
        // channel turns Unity's logger off for the rest of the run.
        Debug.unityLogger.logEnabled = Tool.GetChannelName() != "无渠道" ? false : true;

        UnityDoDesSingle<ATSDKManager>.Get.Init();
        LoadScene();
        Debug.Log(string.IsNullOrEmpty(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.Token) ? "" : "***");
        if (X1Config.IsLoadAd) {
            UnityDoDesSingle<AdManager>.Get.InitializeAllAd();
        }

        if (!string.IsNullOrEmpty(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.Token)) {
            Debug.Log("Token" + "***");

            UnityDoDesSingle<HttpTool>.Get.Open();
            UnityDoDesSingle<AdManager>.Get.InitializeAllAd();

            if (UnityDoDesSingle<ATSDKManager>.Get.TopOnOptimize_SW) {
                X1Tool.SetUserId(UnityDoDesSingle<GameDataManager>.Get.GameDataModel.Token);
            }
            UnityDoDesSingle<HttpTool>.Get.RefreshWebDownLoadTaskData();
            UnityDoDesSingle<HttpTool>.Get.Sion(null);

        } else {
            UnityDoDesSingle<HttpTool>.Get.Register(delegate {
                UnityDoDesSingle<AdManager>.Get.InitializeAllAd();
            });
        }

        AndroidJavaClass tool = new AndroidJavaClass("com.solrezo.install.Tool");
        GameManager.IsHaveJudgeInstall = tool.CallStatic<bool>("lacksPermission", new object[] { Tool.GetActivity() });
    }

    [GameStartInit(0)]
    public void LoadScene() {
        Debug.Log("加载场景");
        async = SceneManager.LoadSceneAsync("main");
        // This keeps the scene from switching in as soon as it has loaded; only the tween callback
        // below releases it, so the bar always runs its full four seconds.
        async.allowSceneActivation = false;

        progressValue.DOValue(1, 4).OnComplete(delegate {
            async.allowSceneActivation = true;
        });
    }
}
