/*
 * Hides or shows UI panels through their CanvasGroup: a hidden group is invisible and takes no
 * input or raycasts, a shown one is fully visible and takes both.
 */
using UnityEngine;

public static class MyUtils
{
    public static void HideAllCGs(CanvasGroup[] canvasGroups)
    {
        foreach (CanvasGroup cg in canvasGroups)
        {
            cg.alpha = 0;
            cg.interactable = false;
            cg.blocksRaycasts = false;
        }
    }

    public static void EnableCG(CanvasGroup cg)
    {
        cg.alpha = 1;
        cg.interactable = true;
        cg.blocksRaycasts = true;
    }
}
