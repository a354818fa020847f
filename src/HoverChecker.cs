/*
 * Mouse hit-testing for immediate-mode GUI rectangles. Each method flips the mouse Y axis, because
 * Input.mousePosition counts up from the bottom of the screen while GUI Rects count down from the
 * top. At a screen height of 600, a mouse y of 100 becomes 500. The two audio checkers each keep
 * their own static flag, so their rectangle sets are tracked apart.
 */
using UnityEngine;
using System.Collections.Generic;

public class HoverChecker
{
    private static bool bHovering = false;
    private static bool bHoveringPause = false;

    /// <summary>
    /// Each entry is x, y, width, height and then an id. The id of the first rectangle holding the
    /// pointer is returned. If none holds it, or the list is empty, the result is -1.
    /// </summary>
    public static int CheckForHover(List<int[]> List)
    {
        Rect nRect;
        Vector2 MousePos = Input.mousePosition;
        MousePos.y = Screen.height - MousePos.y;

        int ReturnInt = -1;

        for (int i = 0; i < List.Count; i++)
        {
            nRect = new Rect(List[i][0], List[i][1], List[i][2], List[i][3]);

            if (nRect.Contains(MousePos))
            {
                ReturnInt = List[i][4];
                break;
            }
        }

        return ReturnInt;
    }

    public static void AudioHoverChecker(List<Rect> RectsToCheck)
    {
        bool mHovering = false;
        Vector2 MousePos = Input.mousePosition;
        MousePos.y = Screen.height - MousePos.y;

        foreach (Rect NRect in RectsToCheck)
        {
            if (NRect.Contains(MousePos))
            {
                mHovering = true;
                break;
            }
        }

        // The sound plays only on the call where the pointer enters. The flag clears only when no
        // rectangle is hovered, so moving between touching rectangles stays silent.
        if (mHovering == true && bHovering == false)
        {
            EventHandler.TriggerPlayMouseOverSound(null, 1f, 0.1f);
            bHovering = true;
        }
        else if (mHovering == false)
        {
            bHovering = false;
        }
    }

    public static void AudioHoverPauseChecker(List<Rect> RectsToCheck)
    {
        bool mHovering = false;
        Vector2 MousePos = Input.mousePosition;
        MousePos.y = Screen.height - MousePos.y;

        foreach (Rect NRect in RectsToCheck)
        {
            if (NRect.Contains(MousePos))
            {
                mHovering = true;
                break;
            }
        }

        if (mHovering == true && bHoveringPause == false)
        {
            EventHandler.TriggerPlayMouseOverSound(null, 1f, 0.1f);
            bHoveringPause = true;
        }
        else if (mHovering == false)
        {
            bHoveringPause = false;
        }
    }
}
