/*
 * Fills GlobalValues.images one model at a time, in index order. A model with saved progress gets
 * its saved JPG from persistentDataPath/List; any other model, or a failed read, gets the bundled
 * sprite from Resources. loadTempImages and the loadImages coroutine call each other, and
 * currentIndex moves up by one per image until it reaches totalModels. loadTempImage reloads only
 * GlobalValues.currentModel and then switches scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class LoadingScript : MonoBehaviour
{
    /// <summary>
    /// Index of the image being loaded. It is shared by the recursive chain and only moves up once
    /// that image's slot is filled.
    /// </summary>
    private int currentIndex;

	private void Start()
	{
        loadTempImages();
    }

    private void loadTempImages()
    {
        if (currentIndex < GlobalValues.totalModels)
        {
            // Progress is stored per model under "p" plus the index, so model 4 reads "p4". A
            // missing key gives 0, which means nothing has been painted yet.
            float progress = PlayerPrefs.GetFloat("p" + currentIndex, 0);

            if (progress != 0)
            {
                string tempImagePath = Application.persistentDataPath + "/List/" + currentIndex + ".jpg";

                // The chain pauses here and is resumed by loadImages once the file read completes.
                StartCoroutine(loadImages(new WWW("file://" + tempImagePath)));
            }
            else
            {
                GlobalValues.images[currentIndex] = Resources.Load("Images/" + currentIndex, typeof(Sprite)) as Sprite;
                currentIndex++;
                if (currentIndex < GlobalValues.totalModels)
                {
                    loadTempImages();
                }
            }
        }
    }

    private IEnumerator loadImages(WWW www)
    {
        yield return www;

        // Empty text counts as a failed read, and the else branch falls back to the Resources
        // sprite.
        if (www.text != null && !www.text.Equals(string.Empty))
        {
            // Pivot (1,1) places the sprite's origin at its top-right corner.
            Sprite newSprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(1, 1));

            // currentIndex has not moved since the read started, so it still names the model whose
            // file this is.
            GlobalValues.images[currentIndex] = newSprite;

            currentIndex += 1;

            if (currentIndex < GlobalValues.totalModels)
            {
                loadTempImages();
            }
        }
        else
        {
            GlobalValues.images[currentIndex] = Resources.Load("Images/" + currentIndex, typeof(Sprite)) as Sprite;
            currentIndex += 1;

            if (currentIndex < GlobalValues.totalModels)
            {
                loadTempImages();
            }
        }
    }

    /// <summary>
    /// identifier 0 goes to the List scene after loading; any other value goes to Home.
    /// </summary>
    public void loadTempImage(int identifier)
    {
        float progress = PlayerPrefs.GetFloat("p" + GlobalValues.currentModel, 0);

        if (progress != 0)
        {
            string tempImagePath = Application.persistentDataPath + "/List/" + GlobalValues.currentModel + ".jpg";

            StartCoroutine(loadImage(new WWW("file://" + tempImagePath), identifier));
        }
        else
        {
            GlobalValues.images[GlobalValues.currentModel] = Resources.Load("Images/" + GlobalValues.currentModel, typeof(Sprite)) as Sprite;

            if (identifier == 0)
            {
                SceneManager.LoadScene("List");
            }
            else
            {
                SceneManager.LoadScene("Home");
            }
        }
    }

    private IEnumerator loadImage(WWW www, int identifier)
    {
        yield return www;

        // On a failed read the slot keeps whatever sprite it already held, and the scene still
        // changes below.
        if (www.text != null && !www.text.Equals(string.Empty))
        {
            Sprite newSprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(1, 1));

            GlobalValues.images[GlobalValues.currentModel] = newSprite;
        }

        if (identifier == 0)
        {
            SceneManager.LoadScene("List");
        }
        else
        {
            SceneManager.LoadScene("Home");
        }
    }
}
