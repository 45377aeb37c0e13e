/*
 * Gathers screen-size logic in one static place. It filters the device's resolutions to an allowed
 * aspect range, sets the main camera's field of view from the current aspect, and builds screen
 * rects for world points. SetResolution only requests a change. UpdateReplaceResolution, called on
 * a later frame, then recomputes the field of view and raises EventReplaceResolution once, so
 * listeners read the new screen size.
 */
using UnityEngine;
using System.Collections.Generic;

// Вызывает событие EventReplaceResolution.
// Если разрешение зменятся то полюбому вызавиться событие EventReplaceResolution

public static class Display
{
    #region Allowable resolutions

    /// <summary>
    /// Allowed range of width divided by height. UpdateFOV maps the same range onto its
    /// field-of-view limits.
    /// </summary>
    const float ASPECT_MIN = 1.25f;
    const float ASPECT_MAX = 1.777778f;

    #endregion       

    #region Devise resolutions

    /// <summary>
    /// Read once when the class initialises, so resolutions reported later are not seen.
    /// </summary>
    static Resolution[] resolutions = Screen.resolutions;
    static Resolution[] listGameResolutions;

    #endregion

    #region Event

    public static event MyEventHandler EventReplaceResolution;

    #endregion

    #region Private variables

    /// <summary>
    /// ResolReplace becomes true once the pending change has been announced. resolutionReplaceFram
    /// is the frame in which the change was requested.
    /// </summary>
    static bool ResolReplace = false;
    static int resolutionReplaceFram;

    #endregion

    #region === Public methods ===

    /// <summary>
    /// Projects the point to screen space and centres a rect of screen size divided by sizeX and
    /// sizeY on it. y is flipped because GUI rects start at the top. Example at 1024x768 with sizes
    /// 10 and 10 and the point at screen (512,384): the rect is 102.4 by 76.8 at (460.8, 345.6).
    /// </summary>
    public static Rect GetRectForResolutuion(Vector3 point, float sizeX, float sizeY)
    {
        float x, y, width, height;

        Vector3 sc = Camera.mainCamera.WorldToScreenPoint(point);

        width = Width / sizeX;
        height = Height / sizeY;
        x = sc.x - width * .5f;
        y = Height - (sc.y + height * .5f); 

        return new Rect(x, y, width, height);
    }

    /// <summary>
    /// It is assumed that this method will not change after changing resolution.
    /// </summary>
    public static Resolution[] Resolutions()
    {
        ScanResolutionForGame();
        return listGameResolutions;
    }

    /// <summary>
    /// Builds the filtered list on first use and caches it. For example, 1024x768 gives 1.333 and
    /// is kept, while 2560x1080 gives about 2.37 and is dropped.
    /// </summary>
    static void ScanResolutionForGame()
    {
        if (listGameResolutions == null)
        {
            List<Resolution> _listGameResolutions = new List<Resolution>();
    
            foreach (Resolution res in resolutions)
            {
                float aspect = (float)(res.width) / (float)(res.height);

                if (aspect >= ASPECT_MIN && aspect <= ASPECT_MAX)
                {
                    _listGameResolutions.Add(res);
                }
            }

            listGameResolutions = new Resolution[_listGameResolutions.Count];

            for (int i = 0; i < listGameResolutions.Length; i++)
            {
                listGameResolutions[i] = _listGameResolutions[i];
            }
        }
    }

    /// <summary>
    /// The field of view is set before listeners run, so they place objects against the updated
    /// camera.
    /// </summary>
    public static void DoReplaceResalution()
    {
        UpdateFOV();

        if (EventReplaceResolution != null)
        {
            EventReplaceResolution(null);
        }
    }

    /// <summary>
    /// Позволяет определить было ли точно выполнена замена разрешений.
    /// </summary>
    static public void SetResolution(int width, int height, bool fullscreen)
    {
        // Records the frame and clears the flag. The event waits for a later frame, after
        // Screen.SetResolution has taken effect.
        resolutionReplaceFram = Time.frameCount;
        ResolReplace = false;
        Screen.SetResolution(width, height, fullscreen);
    }

    /// <summary>
    /// Checks only the filtered list, so a size whose aspect lies outside the range reports false.
    /// </summary>
    static public bool ResolutionIs(int width, int height)
    {
        Resolution[] resolutions = Display.Resolutions();
        foreach (Resolution resolution in resolutions)
        {
            if (resolution.width == width && resolution.height == height)
            {
                return true;
            }
        }
        return false;
    }

    #endregion

    #region === Private methods ===

    /// <summary>
    /// Maps aspect linearly from 13.6 at the narrowest allowed aspect to 9.6 at the widest. For
    /// example, aspect 1.5 gives t ≈ 0.474 and a field of view of about 11.7. Mathf.Lerp clamps t,
    /// so aspects outside the range use the end values.
    /// </summary>
    public static void UpdateFOV()
    {
        float t = (Aspect - ASPECT_MIN) / (ASPECT_MAX - ASPECT_MIN);

        const float FOV_MIN = 9.6f;
        const float FOV_MAX = 13.6f;

        float fow = Mathf.Lerp(FOV_MAX, FOV_MIN, t); 

        Camera.mainCamera.fov = fow;
    }
    
    public static float Width {
        get {
            return Screen.width;
        }
    }

    public static float Height {
        get {
            return Screen.height;
        }
    }

    public static float Aspect {
        get {
            return (float)Screen.width / (float)Screen.height;
        }
    }

    /// <summary>
    /// Fires once per SetResolution request, on the first call made after the request frame.
    /// </summary>
    public static void UpdateReplaceResolution()
    {
        if (!ResolReplace && resolutionReplaceFram < Time.frameCount)
        {
            ResolReplace = true;
            DoReplaceResalution();
        }
    }

    #endregion
}
