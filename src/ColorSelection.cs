/*
 * Sends this object's name, as an integer, to the camera's selectColor.
 */
using System;
using UnityEngine;

public class ColorSelection : MonoBehaviour
{

    public void selectColor()
    {
        Camera.main.gameObject.SendMessage("selectColor",Convert.ToInt32(gameObject.name));
    }

}
