/*
 * Callback shapes for web replies and image downloads, plus a helper that gets a Transform's
 * RectTransform.
 */
using System.Collections;
using UnityEngine;

public delegate void CallBackResponse(bool isDone, WWW response, IDictionary json);

public delegate void CallBackDownloadImage(Texture texture);

public static class TransformExtension
{
    public static RectTransform rectTransform(this Transform transform)
    {
        RectTransform rect = transform as RectTransform;
        // A UI Transform already is a RectTransform, so the cast skips a component lookup.
        return rect != null ? rect : transform.GetComponent<RectTransform>();
    }
}
