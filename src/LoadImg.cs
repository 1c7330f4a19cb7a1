/*
 * Shows a loading screen whose background matches the current map, then asynchronously loads the
 * scene named "Play" plus sceneId plus weather. Start only arms a flag, so the first Update starts
 * the load, and later Updates move the bar toward the real progress.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadImg : MonoBehaviour
{
    AsyncOperation asyncOperation;

    public Image imgload;
    public Sprite[] mapSprite;

    int mProgress;//进度显示
    int mCur;
    bool loading;//是否开始加载

    bool startLoad;
    void Start()
    {
        imgload.fillAmount = 0;
        startLoad = true;
        // mapSprite needs an entry at every sceneId index the map manager can hold.
        this.GetComponent<Image>().sprite = mapSprite[MapManager.Instance.currentMap.sceneId];
    }

    //进度加载
    void Load()
    {
        asyncOperation =  SceneManager.LoadSceneAsync("Play"+MapManager.Instance.currentMap.sceneId+MapManager.Instance.currentMap.weather);
        asyncOperation.allowSceneActivation = false;//禁止加载完毕后立即跳转  

        loading = true;
        startLoad = false;
    }
    void Update()
    {
        if (startLoad)
        {
            Load();
        }
        if (loading)
        {
            mCur = System.Convert.ToInt32(asyncOperation.progress * 100);
            // While activation is held back, Unity stops progress at 0.9, so 90 counts as done.
            if (mCur == 90)
            {
                mCur = 100;
            }
            if (mProgress == 100)
            {
                asyncOperation.allowSceneActivation = true;//加载完毕后自动跳转  
            }
            else if (mProgress < mCur)
            {
                // The bar rises one percent per frame, so the scene switches after at least 100
                // frames.
                mProgress += 1;
                imgload.fillAmount = mProgress / 100f;
            }
        }
    }
}
