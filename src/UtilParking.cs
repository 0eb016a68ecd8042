/*
 * Static helpers for material alpha, angle wrapping, time formatting and opening URLs.
 */
using UnityEngine;
using System;

public static class UtilParking {
    public static void SetAlpha(GameObject gameObj, float alphaValue) {
        Material objMaterial = gameObj.GetComponent<Renderer>().material;
        Color matColor = objMaterial.color;
        matColor.a = alphaValue;
        objMaterial.color = matColor;
    }

    public static float NormalizeAngleDeg(float value) {
        value *= Mathf.Deg2Rad;
        // The angle is wrapped through atan2 into the range -180 to 180, so 270 becomes -90 and
        // 370 becomes 10.
        return Mathf.Atan2(Mathf.Sin(value), Mathf.Cos(value)) * Mathf.Rad2Deg;
    }

    public static float ShortAngleDifDeg(float val1, float val2) {
        // Returns the signed shortest turn, so ShortAngleDifDeg(10, 350) gives 20 rather than
        // -340.
        return NormalizeAngleDeg(val1 - val2);
    }



    public static String FormatSeconds(float time) {
        Int32 minutes = (Int32)time / 60;
        Int32 seconds = (Int32)time % 60;
        // The third field holds hundredths, so 65.5 gives minutes 1, seconds 5 and fraction 50,
        // formatted as "01:05:50".
        Int32 fraction = (Int32)(time * 100) % 100;
        return String.Format("{0:D2}:{1:D2}:{2:D2}", minutes, seconds, fraction);
    }

    public static void OpenURL(String url) {
        Debug.Log("Open Url: " + url);
        if (Application.isWebPlayer) {
            // Backslashes are escaped first so that the ones added before quotes are not doubled
            // again, and removing line breaks keeps the URL inside the single-quoted script
            // string.
            String safeUrl = url == null ? null : url.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "").Replace("\n", "");
            Application.ExternalEval("window.location='" + safeUrl + "';");
        }else {
            Application.OpenURL(url);
        }
    }
}
