/*
 * Shows a map-specific loading image while that map's scene loads in the background, then
 * activates the scene when the fill bar is full.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class LoadImg : MonoBehaviour {

    private AsyncOperation asyncOperation;
    public Image imgload;
    public Sprite[] mapSprite;
    private int mProgress = 0, mCur = 0;
    private bool loading = false;
    
    private void Start()
    {
        GetComponent<Image>().sprite = mapSprite[MapManager.Instance.currentMap.sceneId];
        StartCoroutine(Load());
    }

    IEnumerator Load()
    {
        yield return new WaitForSeconds(0.5f);
        //通过异步的方式去进行场景的加载
        asyncOperation = SceneManager.LoadSceneAsync(MapManager.Instance.currentMap.sceneId+"");
        asyncOperation.allowSceneActivation = false; //先挂起场景的显示，等加载初始化完成时再手动显示场景
        loading = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (loading)
        {
            //得到真实的加载级别 因为资源为了加载初始化，做了进一步操作，所以将进度添加李最后一步原级别0.9
            mCur = Convert.ToInt32(asyncOperation.progress * 100);
            // While activation is held back, Unity stops progress at 0.9, which becomes 90 here,
            // so that value counts as finished.
            if (mCur == 90)
                mCur = 100;

            if (mProgress == 100)
            {
                asyncOperation.allowSceneActivation = true;
            }
            else if (mProgress < mCur)
            {
                // The bar moves at most one percent per frame, so going from 40 to 100 takes 60
                // frames.
                mProgress++;
                imgload.fillAmount = mProgress / 100f;
            }
        }
    }
}
