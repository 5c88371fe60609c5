/*
 * Runs the start-of-race countdown. Start hides the game info panel and game view, then StartGame
 * plays three rounds, each showing one entry of the level's fonts, playing sounds and fading image
 * to black with ImageAlpha. After the third round it hides the banner, calls GameStart on GameMgr
 * and destroys this object and the fonts entries. ImageAlpha is started and stopped by its name
 * string, so renaming the method breaks both calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIStart : MonoBehaviour
{
    public Image image;
    void Start()
    {
        PanelBase<GameInfoView>.Instance.UIGameObject.SetActive(false);
        PanelBase<GameView>.Instance.Hide();
        StartCoroutine(StartGame());
    }

    IEnumerator StartGame()
    {
        // Yielding a float waits only one frame, not one second.
        yield return 1f;
        // Transparent white, written back after each fade so the image is hidden between rounds.
        Color alfa = new Color(255f/255,255f/255,255f/255,0f/255);
        
        // Started on GamePlay's own component, so that coroutine keeps running after this object
        // is destroyed.
        GamePlay.Instance.StartCoroutine(GamePlay.Instance.StartGame());
        SoundManager.Instance.PlayAudio("lap_count");
        // Needs at least three fonts entries; each round turns exactly one of them on.
        GamePlay.Instance.currentLevel.fonts[0].gameObject.SetActive(true);
        GamePlay.Instance.currentLevel.fonts[1].gameObject.SetActive(false);
        GamePlay.Instance.currentLevel.fonts[2].gameObject.SetActive(false);
        
         yield return new WaitForSeconds(0.5f);
            SoundManager.Instance.PlayAudio("RaceStart");
           
            yield return new WaitForSeconds(1f);
            StartCoroutine("ImageAlpha");

            // The fade lasts 0.5 seconds, so this wait lets it reach black; it is stopped before the
            // image is reset to transparent, so its last step cannot cover the reset.
            yield return new WaitForSeconds(0.5f);
            StopCoroutine("ImageAlpha");
            image.color=alfa;

            SoundManager.Instance.PlayAudio("lap_count");
            GamePlay.Instance.currentLevel.fonts[0].gameObject.SetActive(false);
            GamePlay.Instance.currentLevel.fonts[1].gameObject.SetActive(true);
            GamePlay.Instance.currentLevel.fonts[2].gameObject.SetActive(false);
            
             yield return new WaitForSeconds(0.5f);
            SoundManager.Instance.PlayAudio("RaceStart");
           
            yield return new WaitForSeconds(1f);
            StartCoroutine("ImageAlpha");
             yield return new WaitForSeconds(0.5f);
            StopCoroutine("ImageAlpha");
           image.color=alfa;

            SoundManager.Instance.PlayAudio("lap_count");
            GamePlay.Instance.currentLevel.fonts[0].gameObject.SetActive(false);
            GamePlay.Instance.currentLevel.fonts[1].gameObject.SetActive(false);
            GamePlay.Instance.currentLevel.fonts[2].gameObject.SetActive(true);
            
           
             yield return new WaitForSeconds(0.5f);
            SoundManager.Instance.PlayAudio("RaceStart");
            
            yield return new WaitForSeconds(1f);
            StartCoroutine("ImageAlpha");
             yield return new WaitForSeconds(0.5f);
            StopCoroutine("ImageAlpha");
            image.color=alfa;

           AdsManager.HideBanner();
            GameMgr.Instance.GameStart();
            Destroy(this.gameObject);
            
            // Destroy takes effect at the end of the frame, so this loop still runs after this
            // object's destruction is requested.
            for (int i = 0; i < GamePlay.Instance.currentLevel.fonts.Length; i++)
            {
                Destroy(GamePlay.Instance.currentLevel.fonts[i]);
            }
            
            
    }

    /// <summary>
    /// Lerps image from transparent to opaque black over 0.5 seconds of frame time; after 0.25
    /// seconds alpha is 0.5, and Color.Lerp clamps, so an overshooting last step stays at 1.
    /// </summary>
    IEnumerator ImageAlpha()
    {
        float time = 0f;
        Color from = new Color(0, 0, 0, 0f);
        Color to = new Color(0, 0, 0, 1f);
        while (time < 0.5f)
        {
            yield return 1f;
            time += Time.deltaTime;
            image.color=Color.Lerp(from, to, time / 0.5f);
        }
    }
}
