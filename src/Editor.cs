/*
 * Prepares an imported block model under character for play. setUp either relabels a model already
 * grouped into rows or, for a fresh import, drops near-duplicate blocks, groups same-named blocks
 * into rows, equips each block and re-pivots the model on the mean block position. Block, row and
 * character names carry data between the steps: colours, row numbers and block counts.
 * removeExtraBlocks later strips uncoloured blocks from a played model and re-centres it.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class Editor : MonoBehaviour
{

    public Transform character;
    public GameObject parentPrefab;
    public Mesh cubeMesh;
    public List<Color> colorList;

    public float overlapDistance = 1;
    public bool  newApplication;
    /// <summary>
    /// World pivot read by setParentPosition; a centre calculation or the template path must set it
    /// first.
    /// </summary>
    Vector3 center;
    // Start is called before the first frame update
    void Start()
    {
        center = Vector3.zero;
    }


    /// <summary>
    /// Names are cut before setParent groups by them. makeColorList runs last because it reads each
    /// row's colour from a block name and then overwrites those names.
    /// </summary>
    public void setUp() {
        if (!newApplication)
        {
            changePrefabAccoringNewTemplate();
            setParentPosition();
        }
        else {
            removeOverlap();
            makeNameCorrection();
            setParent();
            assignComponents();
            centerCalculation();
            setParentPosition();
            makeColorList();
        }
    }

    /// <summary>
    /// Keeps the first block of each close pair. DestroyImmediate shifts later children down at
    /// once, so j steps back to test the block now in slot j.
    /// </summary>
    public void  removeOverlap() {
        for (int i = 0; i < character.childCount; i++)
        {
            
            Transform firstChild = character.GetChild(i);

            for (int j = i + 1; j < character.childCount; j++)
            {
                Transform secondChild = character.GetChild(j);
                if (isClose(firstChild.position, secondChild.position))
                {
                    DestroyImmediate(secondChild.gameObject);
                    j--;

                }
            }
        }
    }

    /// <summary>
    /// Keeps the first six characters, which makeColorList reads as a hex colour; if Remove throws
    /// on a short name, the catch leaves that name unchanged.
    /// </summary>
    void makeNameCorrection() {
        for (int i = 0; i < character.childCount; i++)
        {
            Transform child = character.GetChild(i);
            try
            {
                string name = child.name.Remove(6);
                child.name = name;

            }
            catch (Exception) { }
        }
    }

   /// <summary>
   /// Only consecutive equal names share a row. Rows sit at indices below count and loose blocks
   /// above them, with i equal to count. For A, A, B, row R1 goes in at index 0 and takes the first
   /// A. The second A joins R1 and i steps back. R2 then goes in at index 1 and takes B.
   /// </summary>
   public void  setParent() {
        String rowNumber = null;
        GameObject rowObject = null;
        int count = 0;
        for (int i = 0; i < character.childCount; i++)
        {
            Transform child = character.GetChild(i);
            
            
            if (string.Equals(rowNumber, child.name))
            {
                i--;
                child.SetParent(rowObject.transform, true);
            }
            else
            {
                rowObject = Instantiate(parentPrefab, character, true);
                rowObject.name = child.name;
                rowObject.transform.SetSiblingIndex(count);
                child.SetParent(rowObject.transform, true);
                rowNumber = child.name;
                count++;

            }

          


        }
    }

   /// <summary>
   /// Row i gets material Models/Materials/(i+1), so row order picks each block's numbered
   /// material. Every block must already have a MeshFilter and a MeshRenderer.
   /// </summary>
   public void assignComponents() {

        Transform row= null;
        character.gameObject.AddComponent<CheckLevelCompletion>();
        for (int i = 0; i < character.childCount; i++)
        {
            row = character.GetChild(i);
            row.gameObject.AddComponent<CheckSameColorCompletion>();
            for (int j = 0; j < row.childCount; j++)
            {
                Transform block = row.GetChild(j);
                
                block.GetComponent<MeshFilter>().mesh = cubeMesh;
                block.GetComponent<MeshRenderer>().material = Resources.Load("Models/Materials/" + (i + 1), typeof(Material)) as Material;
                block.gameObject.AddComponent<BoxCollider>();
                block.gameObject.AddComponent<MouseListener>();
                block.tag = "empty";
            }
            
        }
       

    }

    public void centerCalculation() {


        int count = 0;
        center = Vector3.zero;
        foreach (Transform row in character)
        {
            row.SendMessage("setName", row.childCount.ToString());
            foreach (Transform child in row)
            {
               
                center = center + child.position;
                count++;
            }
        }
        center = center / count;
        character.SendMessage("setName", count.ToString());
    }

    /// <summary>
    /// Moves the pivot without moving any block. The original children are destroyed, the character
    /// jumps to center, and a copy's children are reparented with their world positions kept. The
    /// emptied copy, without its CheckLevelCompletion, becomes the outer parent.
    /// </summary>
    public void setParentPosition() {

        GameObject newParent = Instantiate(character.gameObject);
     

        while (0 < character.childCount)
        {
            DestroyImmediate(character.GetChild(0).gameObject);
        }
        character.position = center;

        // Every SetParent call takes child 0 out of the copy.
        while (0 < newParent.transform.childCount)
        {
            newParent.transform.GetChild(0).SetParent(character, true);
        }
        newParent.transform.position = character.position;
        Destroy(newParent.GetComponent<CheckLevelCompletion>());
        character.SetParent(newParent.transform, true);

    }

   /// <summary>
   /// Colour n-1 in the list comes from the first block of row n, and every block of that row is
   /// then renamed n, which links each block to its colour.
   /// </summary>
   public void  makeColorList() {
        List<Color> colors = character.GetComponent<CheckLevelCompletion>().colorList = new List<Color>();

        Color current;
        int count = 0;
        foreach (Transform row in character) {
            string colorString = "#" + row.GetChild(0).name;

            ColorUtility.TryParseHtmlString(colorString, out current);
            count++;
            colors.Add(current);

            foreach (Transform child in row) {
                child.name = count.ToString();
            }
        }


    }

    public bool isClose(Vector3 firstPosition, Vector3 secondPosition) {

        bool isOverlapping = false;
        float distance = Vector3.Distance(firstPosition, secondPosition);
        if (distance < overlapDistance)
        {
            isOverlapping = true;
        }
        return isOverlapping;
    }

    /// <summary>
    /// character must point at the outer wrapper. It is replaced by its first child, so another
    /// call descends one level further.
    /// </summary>
    public void removeExtraBlocks() {
      
        character = character.GetChild(0);
      
        removeBlocks();
        centerCalculationAfterRemovingExtraBlocks();
    }
    /// <summary>
    /// The last child is skipped because GameManager uses it for screenshot corners, not as a
    /// colour row. Blocks not tagged color are destroyed; coloured ones are reset to empty with
    /// their row's material.
    /// </summary>
    public void removeBlocks() {
        Transform row,block;
        for (int i = 0; i < character.childCount  - 1; i++)
        {
            row= character.GetChild(i);

            for (int j = 0; j < row.childCount; j++)
            {
                block  = row.GetChild(j);
                if (block.tag !=  "color")
                {
                    DestroyImmediate (block.gameObject);
                    j--;
                }
                else {

                    block.tag =  "empty";
                    block.GetComponent<MeshRenderer>().material = Resources.Load("Models/Materials/" + (row.GetSiblingIndex() + 1), typeof(Material)) as Material;
                }

            }
        }

    }


    public void centerCalculationAfterRemovingExtraBlocks() {
        Transform row;
        int count = 0;
        center = Vector3.zero;
        for (int i = 0; i < character.childCount  - 1; i++)
        {
            row= character.GetChild(i);
            row.SendMessage("setName", row.childCount.ToString());
            foreach (Transform child in  row)
            {

                center = center + child.position;
                count++;
            }
        }
        center = center / count;
        character.SendMessage("setName", count.ToString());
        // Moves the wrapper to the new centre and zeroes the local offset; the rows are moved back
        // by the same offset, so the remaining blocks stay in place around the pivot.
        Vector3 offset = center - character.position;
        character.parent.position =  center;
        character.localPosition = Vector3.zero;
        foreach (Transform child in character) child.position -= offset;
    }

   /// <summary>
   /// Each row name is a 1-based index into colorList, so a row named 3 takes colorList[2]. Rows
   /// are renamed to their block count and the character to the total. center keeps the current
   /// position, so setParentPosition leaves the pivot in place.
   /// </summary>
   public void changePrefabAccoringNewTemplate() {

        Transform row;
        int count = 0;
        List<Color> colors = character.GetComponent<CheckLevelCompletion>().colorList = new List<Color>();

        for (int i = 0; i < character.childCount; i++)
        {
            row = character.GetChild(i);
            colors.Add(colorList[Convert.ToInt32(row.name) - 1]);
            row.name = row.childCount.ToString();
            count = count + row.childCount;
            foreach (Transform block in row)
            {
                block.name =   (i + 1).ToString();
                block.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
                block.GetComponent<MeshRenderer>().receiveShadows  =  true;
                
            }
        }
        character.name = count.ToString();
        center =  character.position;

    }


}
