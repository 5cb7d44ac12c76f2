/*
 * Holds static state shared across scenes: ad and display switches, model and cell counts, scene
 * object references, a fixed color palette and ad unit identifiers. requiredDataBlocks derives
 * adsCells and totalCells from totalModels and adsOffset.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GlobalValues 
{
   
    public static bool isAmazon = false;
    public static bool isAdsOn = true;
    public static int numberofScreenOpen = 0;
    public static bool isGrayScale = true;
    public static int adsOffset = 8;

    
    public static int totalModels = 40;
    public static int adsCells;
    public static int totalCells;
    public static int currentModel = 0;
    public static bool isMusicActive = false;
    public static GameObject character;
    public static ParticleSystem effects;
    public static Image brushImage;
    public static bool isGestureUnlock = true;
    public static bool isColorPanelOpen = false;
    public static bool isLongPress = false;
    public static Text colorCellsInBlock;
    public static Text totalCellsInBlock;
    /// <summary>
    /// Static initializers run in textual order, so this array gets totalModels slots (40); later
    /// changes to totalModels do not resize it.
    /// </summary>
    public static Sprite[] images = new Sprite[totalModels];
    /// <summary>
    /// Ten RGB colors, each channel divided by 255 into the 0 to 1 range.
    /// </summary>
    public static List<Vector3> colors = new List<Vector3>
    {
        new Vector3(185f / 255f, 227f / 255f, 223f / 255f), //1
        new Vector3(167f / 255f, 193f / 255f, 167f / 255f), //2
        new Vector3(120f / 255f, 226f / 255f, 235f / 255f), //3
        new Vector3(135f / 255f, 128f / 255f, 130f / 255f), //4
        new Vector3(213f / 255f, 190f / 255f, 149f / 255f), //5
        new Vector3(208f / 255f, 177f / 255 ,208f / 255 /*6*/),
        new Vector3(205f / 255f, 207f / 255f, 208f / 255 /*7*/),
        new Vector3(048 / 255f, 227f / 255f, 225f / 255f), //8
        new Vector3(124f / 255f, 120f / 255f, 81f / 255f), //9
        new Vector3(212f / 255f, 157f / 255f, 130f / 255f)//10
    };

    public static bool adsActive = false;
    public static int removeAds = 0;
    /// <summary>
    /// Assigns adsCells and totalCells, so call it before reading them. With 40 models and offset
    /// 8, integer division gives 40+5+1=46, adsCells 46/8+1=6, totalCells 46, and it returns
    /// ceil(23.0)=23 blocks of two cells. An adsOffset of zero throws.
    /// </summary>
    public static int requiredDataBlocks()
    {
        int extraBlocks = totalModels + totalModels / adsOffset + 1;  
        adsCells = extraBlocks / adsOffset + 1;
        totalCells = totalModels + adsCells;
        return Mathf.CeilToInt(totalCells / 2.0f);
    }
    #region Ads
   
    public static string bannerID1 = "YOUR_BANNER_ID_1"; 
    public static string bannerID2 = "YOUR_BANNER_ID_2"; 
    public static string interstitialID = "YOUR_INTERSTITIAL_ID";
    public static string videoID = string.Empty; 
    #endregion

}
