using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIAnimation : MonoBehaviour
{
    #region 变量
    /// <summary>
    /// Set in Awake. With several instances, the last one to wake is kept.
    /// </summary>
    public static UIAnimation Instance;
    public AnimationCurve anic;
    public float tipTime;
    private bool showing;
    #endregion

    #region 自带函数
    public void Awake()
    {
        Instance = this;
    }
    #endregion

    #region 自定义函数
    /// <summary>
    /// 文字数字动画
    /// </summary>
    /// <param name="txt">需要改变的文本</param>
    /// <param name="from">变化之中的初始值</param>
    /// <param name="to">变化之中的最终值</param>
    /// <param name="time">变化的持续时间</param>
    /// <param name="waitTime">延迟改变的值</param>
    public void TransFontNum(Text txt, float from, float to, float time,
        float waitTime = 0)
    {
        StartCoroutine(TransNum(txt, from, to, time, waitTime));
    }

    /// <summary>
    /// 文字大小动画
    /// </summary>
    /// <param name="txt">需要改变的文本</param>
    /// <param name="from">变化之中的初始大小</param>
    /// <param name="to">变化之中的最终大小</param>
    /// <param name="time">变化的持续时间</param>
    /// <param name="waitTime">延迟改变的值</param>
    public void TransFontSize(Text txt, float from, float to, float time,
        float waitTime = 0)
    {
        StartCoroutine(TransSize(txt, from, to, time, waitTime));
    }

    /// <summary>
    /// 位置移动动画
    /// </summary>
    /// <param name="rct">需要改变的RectTransform</param>
    /// <param name="from">变化之中的初始值</param>
    /// <param name="to">变化之中的最终值</param>
    /// <param name="time">变化的持续时间</param>
    /// <param name="waitTime">延迟改变的值</param>
    public void TransformPosition(RectTransform rct, Vector3 from, Vector3 to, float time,
        float waitTime = 0)
    {
        StartCoroutine(TransPos(rct, from, to, time, waitTime));
    }

    /// <summary>
    /// 位置移动并可隐藏的动画
    /// </summary>
    /// <param name="rct">需要改变的RectTransform</param>
    /// <param name="from">变化之中的初始值</param>
    /// <param name="to">变化之中的最终值</param>
    /// <param name="time">变化的持续时间</param>
    /// <param name="waitTime">延迟改变的值</param>
    /// <param name="hide">结束是否隐藏的开关</param>
    public void TransformPosition(RectTransform rct, Vector3 from, Vector3 to, float time,
        float waitTime, bool hide)
    {
        StartCoroutine(TransPos(rct, from, to, time, waitTime, hide));
    }

    /// <summary>
    /// 图片颜色动画
    /// </summary>
    /// <param name="img">需要改变的图片</param>
    /// <param name="from">变化之中的初始值</param>
    /// <param name="to">变化之中的最终值</param>
    /// <param name="time">变化的持续时间</param>
    /// <param name="waitTime">延迟改变的值</param>
    public void TransformColor(Image img, Color from, Color to, float time,  float waitTime = 0)
    {
        StartCoroutine(TransColor(img, from, to, time, waitTime));
    }


    /// <summary>
    /// 缩放动画
    /// </summary>
    /// <param name="rct">需要改变的RectTransform</param>
    /// <param name="from">变化之中的初始值</param>
    /// <param name="to">变化之中的最终值</param>
    /// <param name="time">变化的持续时间</param>
    /// <param name="waitTime">延迟改变的值</param>
    public void TransformScale(RectTransform rct, Vector3 from, Vector3 to, float time,
        float waitTime = 0)
    {
        StartCoroutine(TransScale(rct, from, to, time, waitTime));
    }

    /// <summary>
    /// 尺寸的变化协程
    /// </summary>
    /// <param name="txt">需要改变的文本内的参数</param>
    /// <param name="from">文本内的初始值</param>
    /// <param name="to">文本内的最终值</param>
    /// <param name="t">文本内的持续时间</param>
    /// <param name="waitTime">文本内改变时间的值</param>
    /// <returns>协程</returns>
    IEnumerator TransSize(Text txt, float from, float to, float t, float waitTime)
    {
        // WaitForSeconds and Time.deltaTime both follow Time.timeScale, so at scale 0 these tweens
        // stall. They run on this component, so disabling it stops them whatever the target's
        // state.
        yield return new WaitForSeconds(waitTime);
        float timer = 0;
        // With t at or below zero the loop never runs and the target is left unchanged.
        while (timer < t)
        {
            // Waits one frame before each step, so the first value set is already past 'from'.
            yield return 1;
            timer += Time.deltaTime;
            // Lerp clamps, so the last step that overshoots lands exactly on 'to'. Size is
            // truncated: 20 to 30 gives 25 at half time and still 25 at 0.55.
            txt.fontSize = (int)Mathf.Lerp(from, to, timer / t);
        }
    }

    /// <summary>
    /// 位置变化协程
    /// </summary>
    /// <param name="rct">需要改变的pos</param>
    /// <param name="from">初始pos值</param>
    /// <param name="to">最终pos值</param>
    /// <param name="t">持续时间</param>
    /// <param name="waitTime">时间延迟</param>
    /// <returns>协程</returns>
    IEnumerator TransPos(RectTransform rct, Vector3 from, Vector3 to, float t,
        float waitTime = 0)
    {
        yield return new WaitForSeconds(waitTime);
        float timer = 0;
        while (timer < t)
        {
            yield return 1;
            timer += Time.deltaTime;
            rct.localPosition = Vector3.Lerp(from, to, timer / t);
        }
    }

    /// <summary>
    /// 位置变化并可隐藏的协程
    /// </summary>
    /// <param name="rct">需要改变的pos</param>
    /// <param name="from">初始pos值</param>
    /// <param name="to">最终pos值</param>
    /// <param name="t">持续时间</param>
    /// <param name="wait">时间延迟</param>
    /// <param name="hide">结束是否隐藏的开关</param>
    /// <returns>协程</returns>
    IEnumerator TransPos(RectTransform rct, Vector3 from, Vector3 to, float t,
         float wait, bool hide)
    {
        yield return new WaitForSeconds(wait);
        float timer = 0;
        while (timer < t)
        {
            yield return 1;
            timer += Time.deltaTime;
            rct.localPosition = Vector3.Lerp(from, to, timer / t);
            // Shows the target on the first frame it moves, so a hidden panel can slide in.
            if (!rct.gameObject.activeSelf)
            {
                rct.gameObject.SetActive(true);
            }
        }
        //判断动画执行完成物件是否隐藏
        if (hide)
        {
            // Hiding happens only after the last position step has been applied.
            rct.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 图像颜色的变化协程
    /// </summary>
    /// <param name="img">需要改变的图片内的参数</param>
    /// <param name="from">图片内的初始值</param>
    /// <param name="to">图片内的最终值</param>
    /// <param name="t">图片内的持续时间</param>
    /// <param name="waitTime">图片内改变时间的值</param>
    /// <returns>协程</returns>
    IEnumerator TransColor(Image img, Color from, Color to, float t,float waitTime = 0)
    {
        yield return new WaitForSeconds(waitTime);
        float timer = 0;
        while (timer < t)
        {
            yield return 1;
            timer += Time.deltaTime;
            img.color = Color.Lerp(from, to, timer / t);
            // A hidden image is shown as soon as its color starts changing.
            if (!img.gameObject.activeSelf)
            {
                img.gameObject.SetActive(true);
            }
        }
    }
    
    /// <summary>
    /// 文字数字变化协程
    /// </summary>
    /// <param name="txt">需要改变的文本内的参数</param>
    /// <param name="from">文本内的初始值</param>
    /// <param name="to">文本内的最终值</param>
    /// <param name="t">文本内的持续时间</param>
    /// <param name="waitTime">文本内改变时间的值</param>
    /// <returns>协程</returns>
    IEnumerator TransNum(Text txt, float from, float to, float t, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        float timer = 0;
        // When 'from' is not below 'to', the text is never touched, so counting down does not
        // animate.
        while (timer < t && from < to)
        {
            yield return 1;
            timer += Time.deltaTime;
            // Truncates toward zero: 0 to 100 at 0.426 of the time shows 42.
            txt.text = ((int)Mathf.Lerp(from, to, timer / t)).ToString();
        }
    }

    /// <summary>
    /// 缩放变化协程
    /// </summary>
    /// <param name="rct">需要改变的scale</param>
    /// <param name="from">初始scale值</param>
    /// <param name="to">最终scale值</param>
    /// <param name="t">持续时间</param>
    /// <param name="waitTime">时间延迟</param>
    /// <returns>协程</returns>
    IEnumerator TransScale(RectTransform rct, Vector3 from, Vector3 to, float t, float waitTime = 0)
    {
        yield return new WaitForSeconds(waitTime);
        float timer = 0;
        while (timer < t)
        {
            yield return 1;
            timer += Time.deltaTime;
            rct.localScale = Vector3.Lerp(from, to, timer / t);
            // A hidden target is shown as soon as its scale starts changing.
            if (!rct.gameObject.activeSelf)
            {
                rct.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Ignored while a previous tip is still animating, even if the target differs.
    /// </summary>
    public void TipViewAni(RectTransform rct)
    {
        if (!showing)
        {
            StartCoroutine(Ani(rct));
        }
    }
    IEnumerator Ani(RectTransform rct)
    {
        showing = true;
        float timer = 0;
        // Counted before the first wait, so the first curve sample is taken two frames in.
        timer += Time.deltaTime;
        Vector3 temp = new Vector3();
        temp.z = 0;
        while (timer < tipTime)
        {
            yield return 1;
            timer += Time.deltaTime;
            // The curve gives a uniform scale: x and y share one value and z stays 0.
            temp.x = anic.Evaluate(timer / tipTime);
            temp.y = anic.Evaluate(timer / tipTime);
            rct.localScale = temp;
        }
        // The target always ends inactive, and the guard is released for the next tip.
        rct.gameObject.SetActive(false);
        showing = false;
    }
    #endregion
}
