/// <summary>
/// 可加载的广告
/// </summary>
public interface IAdLoad
{
    void loadAd();
}
