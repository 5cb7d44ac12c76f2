using EnhancedUI.EnhancedScroller;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// One row of the List: two slots, each a picture that opens Game or an empty ad place.
/// </summary>
public class ListCellView : EnhancedScrollerCellView
{
    public Image[] slots;
    int[] models = new int[2];

    /// <summary>
    /// Slots at multiples of adsOffset are ad places; the models fill the others in order.
    /// </summary>
    public void SetData(int dataIndex)
    {
        for (int i = 0; i < models.Length; i++)
        {
            int slotIndex = dataIndex * 2 + i;
            int model = -1;
            if (slotIndex % GlobalValues.adsOffset != 0)
            {
                model = slotIndex - (slotIndex / GlobalValues.adsOffset + 1);
                if (model >= GlobalValues.totalModels)
                {
                    model = -1;
                }
            }
            models[i] = model;
            slots[i].sprite = model == -1 ? null : GlobalValues.images[model];
            slots[i].GetComponent<Button>().interactable = model != -1;
        }
    }

    public void openFirst()
    {
        open(0);
    }

    public void openSecond()
    {
        open(1);
    }

    void open(int slot)
    {
        GlobalValues.currentModel = models[slot];
        SceneManager.LoadScene("Game");
    }
}
