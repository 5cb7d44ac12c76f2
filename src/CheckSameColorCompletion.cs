/*
 * Counts down a block's remaining cells, keeping the count in the GameObject's name and showing
 * progress in the GlobalValues text fields. Each complete() call lowers the count, notifies the
 * parent and, at zero, sends the main camera this block's sibling index.
 */
using System;
using UnityEngine;

public class CheckSameColorCompletion : MonoBehaviour
{
    private int numberofchild, totalchildren;
    private Material material;

    void Awake()
    {
        // The name must parse as an integer, or Convert.ToInt32 throws. It fixes the total that
        // progress is measured against.
        totalchildren = numberofchild = Convert.ToInt32(gameObject.name);
    }

    public Material getMaterial()
    {
        return material;
    }

    public void setMaterial(Material colorMaterial)
    {
        material = colorMaterial;
    }

    public void setName(String name)
    {
        numberofchild = Convert.ToInt32(name);
        gameObject.name = name;
    }

    public void settotalBlocks()
    {
        GlobalValues.colorCellsInBlock.text = (totalchildren - numberofchild).ToString();
        GlobalValues.totalCellsInBlock.text = totalchildren.ToString();
    }

    public void complete()
    {
        numberofchild--;
        gameObject.name = numberofchild.ToString();

        GlobalValues.colorCellsInBlock.text = (totalchildren - numberofchild).ToString();
        if (numberofchild == 0)
        {
            Camera.main.gameObject.SendMessage("checkButton", transform.GetSiblingIndex());
        }
        transform.parent.gameObject.SendMessage("complete");

    }

}
