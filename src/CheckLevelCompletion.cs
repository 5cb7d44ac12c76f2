using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On the model. Its name is the count of blocks still uncoloured; colorList holds the template
/// colour of each row.
/// </summary>
public class CheckLevelCompletion : MonoBehaviour
{
    public List<Color> colorList;

    public void setName(String name)
    {
        gameObject.name = name;
    }

    public void complete()
    {
        int count = Convert.ToInt32(gameObject.name) - 1;
        gameObject.name = count.ToString();
        // GameManager sits on the main camera.
        if (count == 0)
        {
            Camera.main.gameObject.SendMessage("onComplete");
        }
    }
}
