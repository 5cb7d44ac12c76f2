/*
 * Runs the colouring screen for the model named in GlobalValues.currentModel. Start loads the
 * prefab and takes its inner character. For each row except the last child it builds one palette
 * button, one material copy in the row's colour and one shared grey material. Progress is kept in
 * PlayerPrefs under three kinds of key per model: the per-row block string, the percentage under p
 * plus the model, and custom colours under C plus the model and row. Replay, colour picking and
 * saving all index rows, buttons and material lists by the same row number.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Globalization;
using uCPf;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GameManager : AdsCalling
{

    public GameObject fireCrackers;
    public Font fontAwesome;
    public Transform buttonList;
    public GameObject colorButton;

    public GameObject resumePanel;
    public GameObject controls;
    public GameObject brush;
    public GameObject resetGameObject;
    public GameObject shareGameobject;
    public GameObject downloadGameobject;
    public GameObject homeGameobject;
    public GameObject colorPallete;
    public ParticleSystem effects;
    public Material colorMaterial;
    public ColorPicker colorPicker;


    public Image defaultColorinColorPallete;
    public Image currentColorinColorPallete;

    public Text colorCellsInBlock;
    public Text totalCellsInBlock;

    public GameObject score;
    public GameObject fireCrackerCamera;
    /// <summary>
    /// Label text shown on a palette button once its row is fully coloured.
    /// </summary>
    string check = "\uF05D";
    GameObject character;
    List<Color> colorList;
    List<Color> requiredColorList;
    List<Color> greyColorList;

    List<Material> greyMaterialList;
    List<Material> colorMaterialList;

    /// <summary>
    /// Index of the selected row and button; it stays -1 until selectColor picks one.
    /// </summary>
    int colorIdentifer = -1;
    Vector3 initialRotation;
    Vector3 initialPosition;
    float intiialZoom;
    float currentZoom;
    /// <summary>
    /// Seconds elapsed in the zoom reset; zoomReset puts it back to zero once it passes 1.
    /// </summary>
    private float t;

    Texture2D texture;

    int totalBlocks;
    int colorBlocks;
    Rect rect;
    int imageSizeLimit = 256;
    /// <summary>
    /// False while zoomReset eases the field of view back; this blocks another resetWithAnimation.
    /// </summary>
    bool canReset = true;
    /// <summary>
    /// False while getValues replays saved progress; setValues then goes to the List scene without
    /// saving.
    /// </summary>
    bool isVideoComplete = true;
    /// <summary>
    /// The first changeColor call only clears this flag and changes no colour.
    /// </summary>
    bool isFirstTimeColorChange = true;

    // Start is called before the first frame update
    void Start()
    {
      
        
        greyColorList = new List<Color>();
        colorMaterialList = new List<Material>();
        greyMaterialList = new List<Material>();


        GlobalValues.brushImage = brush.GetComponent<Image>();
        
        GlobalValues.numberofScreenOpen =  GlobalValues.numberofScreenOpen  + 1;
        
        // The loaded root is renamed and its first child kept as character, matching the wrapper
        // and pivot pair that Editor.setParentPosition builds. The character's name holds its
        // block count.
        character = Instantiate(Resources.Load("Shapes/" + GlobalValues.currentModel, typeof(GameObject)) as GameObject);

        character.name = "character";
        character = character.transform.GetChild(0).gameObject;
        GlobalValues.character = character;
        totalBlocks = Convert.ToInt32(character.name);
        GlobalValues.effects = effects;
        colorList = character.GetComponent<CheckLevelCompletion>().colorList;
        requiredColorList = new List<Color>(colorList);
        Material material = null;
        Color color = Color.clear;
        // The last child is not a colour row, so it gets no button. Each row receives its material
        // copy through a setMaterial message. greyMaterialList holds the same Resources material
        // that Editor gives row i's blocks, so tinting it restyles the row's uncoloured blocks.
        for (int i = 0; i < character.transform.childCount - 1; i++)
        {
            color = colorList[i];
            GameObject button = Instantiate(colorButton, buttonList);
            button.name = i.ToString();
            button.GetComponent<Image>().color = color;
            button.GetComponentInChildren<Text>().text = (i + 1).ToString();
            float grayScale = color.grayscale;
            greyColorList.Add(new Color(grayScale, grayScale, grayScale));
           
            material = Instantiate(colorMaterial);
            material.color = color;
            character.transform.GetChild(i).SendMessage("setMaterial", material);
            colorMaterialList.Add(material);
            material = Resources.Load("Models/Materials/" + (i + 1), typeof(Material)) as Material;
            greyMaterialList.Add(material);
        }

        convertGrayScale();
        
        // The buttons are made interactable here only when no percentage is saved; otherwise yes
        // or no does it.
        if (PlayerPrefs.GetFloat("p" + GlobalValues.currentModel.ToString(), 0) != 0)
        {
            character.SetActive(false);
            resumePanel.SetActive(true);
            controls.SetActive(false);
        }
        else {

            setButtonsActive();
        }

        GlobalValues.isGestureUnlock = true;
        GlobalValues.isColorPanelOpen = false;
        GlobalValues.colorCellsInBlock = colorCellsInBlock;



        GlobalValues.totalCellsInBlock = totalCellsInBlock;
        

        intiialZoom = Camera.main.fieldOfView;
        initialRotation = character.transform.eulerAngles;
        initialPosition = transform.position;
    }


   

    /// <summary>
    /// Waits until the frame has finished rendering so ReadPixels can copy rect. textureCreation
    /// must set rect and texture first.
    /// </summary>
    IEnumerator DesignerScreenshot(int identifer, int sceneIdentifier)
    {

        yield return new WaitForEndOfFrame();
        texture.ReadPixels(rect, 0, 0);
        texture.Apply();
        ScreenshotManager.SaveTempImage(texture,GlobalValues.currentModel.ToString(),"jpg","List");
        
    }

    /// <summary>
    /// Frames the capture with the four children of the last child, in screen pixels: child 1 gives
    /// the left edge, child 0 the right, child 3 the bottom and child 2 the top. Markers at x 100
    /// and x 600 give a texture 500 pixels wide.
    /// </summary>
    public  void textureCreation() {
        float x;
        float y;
        float width;
        float height;
        Transform bottomRow = character.transform.GetChild(character.transform.childCount - 1);


        x = Camera.main.WorldToScreenPoint(bottomRow.GetChild(1).position).x;
        y = Camera.main.WorldToScreenPoint(bottomRow.GetChild(3).position).y;
        width = Camera.main.WorldToScreenPoint(bottomRow.GetChild(0).position).x - Camera.main.WorldToScreenPoint(bottomRow.GetChild(1).position).x;
        height = Camera.main.WorldToScreenPoint(bottomRow.GetChild(2).position).y - Camera.main.WorldToScreenPoint(bottomRow.GetChild(3).position).y;
        rect = new Rect(x, y, width, height);

        texture = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
          
    }

    // Update is called once per frame
    void Update()
    {
        zoomReset();
        // Keyboard shortcut that saves an unscaled thumbnail and logs the save folder.
        if (Input.GetKeyDown(KeyCode.S))
        {
            
            textureCreation();
            StartCoroutine(DesignerScreenshot(0, 0));
            Debug.LogError(Application.persistentDataPath);
        }
    }

    /// <summary>
    /// Custom colours are applied before the replay, so blocks are recoloured in the chosen
    /// colours. A saved percentage of exactly 100 goes straight to the finish screen.
    /// </summary>
    public void yes()
    {
        userSelectedColors();
        StartCoroutine("getValues");
        resumePanel.SetActive(false);
        character.SetActive(true);
        controls.SetActive(true);
        if (PlayerPrefs.GetFloat("p" + GlobalValues.currentModel.ToString(), 0) == 100)
        {
            onComplete();
        }

    }

    /// <summary>
    /// Deletes this model's block string, its percentage and each of its custom colour keys.
    /// </summary>
    public void no() {
        setButtonsActive();
        resumePanel.SetActive(false);
        PlayerPrefs.DeleteKey(GlobalValues.currentModel.ToString());
        PlayerPrefs.DeleteKey("p" + GlobalValues.currentModel);
        character.SetActive(true);
        controls.SetActive(true);
        setDefaultColors();
    }
    public void setDefaultColors()
    {
        for (int i = 0; i < character.transform.childCount - 1; i++)
        {
            PlayerPrefs.DeleteKey('C' + GlobalValues.currentModel.ToString() + '-' + i.ToString());
        }
    }


    /// <summary>
    /// Reads the r,g,b string written by done, for example 1.00,0.50,0.25, with the invariant
    /// culture. The colour goes to the row's button, its material copy and its grey shade; rows
    /// without a key keep the prefab colour.
    /// </summary>
    public void userSelectedColors() {
        Color color;
        for (int i = 0; i < character.transform.childCount - 1;i++)
        {
            string colorRGBString = PlayerPrefs.GetString('C' + GlobalValues.currentModel.ToString() + '-' + i.ToString(), string.Empty);
            if (!string.IsNullOrEmpty(colorRGBString))
            {
                string[] rgbString = colorRGBString.Split(',');
                color = new Color(float.Parse(rgbString[0], CultureInfo.InvariantCulture), float.Parse(rgbString[1], CultureInfo.InvariantCulture), float.Parse(rgbString[2], CultureInfo.InvariantCulture));

                buttonList.GetChild(i).GetComponent<Image>().color = color;
                colorMaterialList[i].color = color;
                float grayScale = color.grayscale;
                greyColorList[i] = new Color(grayScale, grayScale, grayScale);
                greyMaterialList[i].color = greyColorList[i];

            }
        }
    }

    /// <summary>
    /// Tweens this object back to its start position and the character to its start rotation over
    /// one second. Clearing canReset hands the field of view over to zoomReset.
    /// </summary>
    public void resetWithAnimation()
    {
        if (canReset) {
            iTween.MoveTo(gameObject, initialPosition, 1.0f);
            iTween.RotateTo(character, initialRotation, 1.0f);
            currentZoom = Camera.main.fieldOfView;
            convertGrayScale();
            canReset = false;
        }
       
    }

    /// <summary>
    /// While canReset is false, it lerps from the recorded zoom to the start zoom. For example,
    /// going from 30 to 60 reads 45 after half a second, and the reset ends once t passes 1.
    /// </summary>
    public void zoomReset()
    {
        if (!canReset)
        {
            t += Time.deltaTime;
            Camera.main.fieldOfView = Mathf.Lerp(currentZoom, intiialZoom, t);
            if (t> 1)
            {
                canReset = true;
                t = 0;
            }
        }

       
    }

    public void checkButton(int index) {

        GameObject current = buttonList.GetChild(index).gameObject;
        // The palette may already be hidden by onComplete when a finished picture is replayed.
        Text text = current.GetComponentInChildren<Text>(true);
        text.font = fontAwesome;
        text.fontSize = 50;
        text.text = check;
    }

    /// <summary>
    /// A first tap selects a row. Tapping the selected button again opens the colour picker on that
    /// row's current colour and switches the controls canvas to camera space while the panel is
    /// shown.
    /// </summary>
    public void selectColor(int currentColor) {
        if (currentColor != colorIdentifer)
        {
            deselectPerviousColors();
            selectCurrentColors(currentColor);
        }
        else
        {
            defaultColorinColorPallete.color = colorList[currentColor];
            colorPicker.Show(colorMaterialList[colorIdentifer].color);
            currentColorinColorPallete.color = colorPicker.color;
            colorPallete.SetActive(true);
            controls.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
            GlobalValues.isColorPanelOpen = true;
        }
    }

    /// <summary>
    /// In RGB mode the row's shared material is tinted back to white; in grey mode it already holds
    /// the grey shade. Blocks marked grey by the selection return to empty, and the button returns
    /// to full size.
    /// </summary>
    public void deselectPerviousColors()
    {
        if (colorIdentifer != -1)
        {
            if (!GlobalValues.isGrayScale)
            {
                greyMaterialList[colorIdentifer].color = Color.white;
            }
            Transform previousRow = character.transform.GetChild(colorIdentifer);
            foreach (Transform box in previousRow) {
                if (box.tag == "grey")
                {
                    box.tag = "empty";
                }

            }

            Transform previousButton = buttonList.GetChild(colorIdentifer);
            previousButton.transform.localScale = Vector3.one;
        }


    }

    /// <summary>
    /// Marks the row's empty blocks grey, which deselectPerviousColors undoes. In RGB mode it tints
    /// the row's shared material grey to show the selection, and the button shrinks to 0.8.
    /// </summary>
    public void selectCurrentColors(int currentColor)
    {
        colorIdentifer = currentColor;
        effects.startColor = colorMaterialList[colorIdentifer].color;
        if (!GlobalValues.isGrayScale)
        {
            greyMaterialList[colorIdentifer].color = Color.grey;
        }
        Transform selectedRow = character.transform.GetChild(currentColor);
       
        foreach (Transform child in selectedRow)
        {
            if (child.tag == "empty") {
                child.gameObject.tag = "grey";
            }
        }

        selectedRow.SendMessage("settotalBlocks");
        Transform currentButton = buttonList.GetChild(colorIdentifer);
            currentButton.transform.localScale = Vector3.one * 0.8f;
    }


    /// <summary>
    /// Resets the view and writes one entry per colour row as rowName-flags, with flag 1 for a
    /// block tagged color, joined by colons. A row named 2 with blocks color, empty, empty and a
    /// row named 0 with two color blocks give 2-1,0,0:0-1,1. The percentage is coloured blocks over
    /// totalBlocks, where character.name holds the count still uncoloured: 200 in total with 50
    /// left gives 75.
    /// </summary>
    public void setValues() {

        if (isVideoComplete)
        {
            reset();
            string rowResult = null;

            for (int i = 0; i < character.transform.childCount - 1; i++)
            {
                Transform row = character.transform.GetChild(i);

                rowResult = rowResult + row.name + "-";

                foreach (Transform child in row)
                {


                    if (child.tag == "color")
                    {
                        rowResult = rowResult + 1 + ',';
                    }
                    else
                    {
                        rowResult = rowResult + 0 + ',';
                    }
                }
            
                    // Drops the trailing comma before the colon; the final colon is dropped after
                    // the loop.
                    rowResult = rowResult.Remove(rowResult.Length - 1);
                    rowResult = rowResult + ':';
               
            }
            rowResult = rowResult.Remove(rowResult.Length - 1);
        
            PlayerPrefs.SetString(GlobalValues.currentModel.ToString(), rowResult);

            colorBlocks = totalBlocks - Convert.ToInt32(character.name);
            float progressValue = colorBlocks/(totalBlocks*1.0f) * 100;
            PlayerPrefs.SetFloat("p" + GlobalValues.currentModel.ToString(), progressValue);
            
            fireCrackerCamera.SetActive(false);
            textureCreation();
           
            StartCoroutine(saveCustomizeScreenshot(0, 0));
        }else
        {
            SceneManager.LoadScene("List");
        }
       
    }

   


    /// <summary>
    /// Replays the record written by setValues, so row order and block order must match those at
    /// save time. animationSpeed is the number of blocks per frame over about 150 frames. With 300
    /// blocks it is 2, and the loop yields each time the coloured-block count passes 2, about every
    /// second block. Rows and the character get the saved uncoloured counts, and rows with none
    /// left get their check mark.
    /// </summary>
    IEnumerator getValues() {


        isVideoComplete = false;

        float animationSpeed = float.Parse(character.name)/150;
        float animationCounter = 0;
        int unColorBlocks = 0;
        string record = PlayerPrefs.GetString(GlobalValues.currentModel.ToString(), "0");
        string[] characterRecord = record.Split(':');

        for (int i = 0; i < character.transform.childCount - 1; i++)
        {
            string[] colorLineRecord = characterRecord[i].Split('-');
            string[] colorRecord = colorLineRecord[1].Split(',');
            Transform parent = character.transform.GetChild(i);
            parent.gameObject.GetComponent<CheckSameColorCompletion>().setName(colorLineRecord[0]);
            unColorBlocks = unColorBlocks + Convert.ToInt32(colorLineRecord[0]);
            for (int j = 0; j < parent.childCount; j++)
            {
                Transform child = parent.GetChild(j);
                if (Convert.ToInt32(colorRecord[j]) == 1)
                {
                    
                    
                    animationCounter = animationCounter + 1;
                    child.tag = "color";
                    child.GetComponent<MeshRenderer>().material = colorMaterialList[i];
                    if (animationCounter > animationSpeed)
                    {
                        animationCounter = animationCounter - animationSpeed;
                        yield return null;
                    }


                }

            }
            if (Convert.ToInt32(colorLineRecord[0]) == 0)
            {

                
                checkButton(i);
            }

        }
        character.GetComponent<CheckLevelCompletion>().setName(unColorBlocks.ToString());
        setButtonsActive();
        isVideoComplete = true;


    }

    void setButtonsActive() {
        for (int i = 0; i < buttonList.childCount; i++) {

            buttonList.GetChild(i).GetComponent<Button>().interactable = true ;
        }
    }

    /// <summary>
    /// Swaps the play controls for share, download and home, starts the fireworks and eases the
    /// view back to its start.
    /// </summary>
    public void onComplete() {



        score.SetActive(false);
        GlobalValues.isGestureUnlock = true;
        shareGameobject.SetActive(true);
        downloadGameobject.SetActive(true);
        homeGameobject.SetActive(true);
        fireCrackers.SetActive(true);
        controls.GetComponent<Canvas>().enabled = false;
        buttonList.gameObject.SetActive(false);
        brush.SetActive(false);
        resetGameObject.SetActive(false);
        resetWithAnimation();
    }


    /// <summary>
    /// Shared materials drop their texture and take each row's grey shade. The selection and
    /// colour-change methods read isGrayScale.
    /// </summary>
    public void convertGrayScale()
    {
        GlobalValues.isGrayScale = true;
        for (int i = 0; i < character.transform.childCount - 1; i++)
        {
            greyMaterialList[i].mainTexture = null;
            greyMaterialList[i].color = greyColorList[i];
        }
    }

    /// <summary>
    /// Restores each row's numbered texture from Resources with a white tint and keeps grey on the
    /// selected row.
    /// </summary>
    public void convertRGB()
    {
        GlobalValues.isGrayScale = false;
        for (int i = 0; i < character.transform.childCount  - 1; i++)
        {
            greyMaterialList[i].mainTexture = Resources.Load("Models/Textures/" + (i+1), typeof(Texture)) as Texture;
            if (i != colorIdentifer)
            {
                greyMaterialList[i].color = Color.white;
            }
            else {
                greyMaterialList[i].color = Color.grey;
            }

        }
    }
    /// <summary>
    /// Live update from the picker, which needs colorIdentifer to have been set by selectColor. The
    /// grey shade is always recomputed but is applied to the shared material only in grey mode.
    /// </summary>
    public void changeColor()
    {
        if (!isFirstTimeColorChange) {
            colorMaterialList[colorIdentifer].color = colorPicker.color;
            buttonList.GetChild(colorIdentifer).GetComponent<Image>().color = colorPicker.color;
            currentColorinColorPallete.color = colorPicker.color;
            float grayScale = colorPicker.color.grayscale;
            greyColorList[colorIdentifer] = new Color(grayScale, grayScale, grayScale);
            if (GlobalValues.isGrayScale)
            {
                greyMaterialList[colorIdentifer].color = greyColorList[colorIdentifer];
            }
        }
        else
        {
            isFirstTimeColorChange = false;
        }
    }

    /// <summary>
    /// Stores the colour with two decimals in the invariant culture, so userSelectedColors can
    /// parse it whatever the device locale.
    /// </summary>
    public void done()
    {
        GlobalValues.isColorPanelOpen = false;
        colorPallete.SetActive(false);
        controls.GetComponent<Canvas>().renderMode =  RenderMode.ScreenSpaceOverlay;
        string key = 'C' + GlobalValues.currentModel.ToString() + '-' + colorIdentifer.ToString();
        string value = colorPicker.color.r.ToString("F2", CultureInfo.InvariantCulture) + ',' + colorPicker.color.g.ToString("F2", CultureInfo.InvariantCulture) + ',' + colorPicker.color.b.ToString("F2", CultureInfo.InvariantCulture) ;
        PlayerPrefs.SetString(key, value);
        effects.startColor = colorPicker.color;
    }

    /// <summary>
    /// Returns the selected row to its prefab colour from CheckLevelCompletion and deletes the
    /// stored custom colour.
    /// </summary>
    public void resetColor()
    {
        colorMaterialList[colorIdentifer].color = colorList[colorIdentifer];
        buttonList.GetChild(colorIdentifer).GetComponent<Image>().color = colorList[colorIdentifer];
        effects.startColor = colorList[colorIdentifer];
        float grayScale = colorList[colorIdentifer].grayscale;
        greyColorList[colorIdentifer] = new Color(grayScale, grayScale, grayScale);
        if (GlobalValues.isGrayScale)
        {
            greyMaterialList[colorIdentifer].color = greyColorList[colorIdentifer];
        }
        PlayerPrefs.DeleteKey('C' + GlobalValues.currentModel.ToString() + '-' + colorIdentifer.ToString());
        colorPallete.SetActive(false);
        controls.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceOverlay;
        GlobalValues.isColorPanelOpen = false;
    }

    /// <summary>
    /// Instant form of the reset. setValues runs it before the screenshot, so the picture uses the
    /// start framing, a white background and grey materials.
    /// </summary>
    public void reset()
    {
        Camera.main.transform.position = initialPosition;
        character.transform.eulerAngles = initialRotation;
        Camera.main.fieldOfView = intiialZoom;
        Camera.main.backgroundColor = Color.white;
        convertGrayScale();
        
        
    }





    /// <summary>
    /// identifer picks the action. 0 saves a scaled thumbnail and continues through LoadingScript
    /// with sceneIdentifier, 1 shares the image, and 2 saves it to the gallery under a timestamped
    /// name and shows a toast if permission was granted.
    /// </summary>
    IEnumerator saveCustomizeScreenshot(int identifer, int sceneIdentifier)
    {
        yield return new WaitForEndOfFrame();
        texture.ReadPixels(rect, 0, 0);
        texture.Apply();

        if (identifer == 0)
        {
            Vector2 sizeDetails = textureSizeCalculation();
            ScreenshotManager.SaveTempImage(TextureScale.Point(texture, Convert.ToInt32(sizeDetails.x), Convert.ToInt32(sizeDetails.y)), GlobalValues.currentModel.ToString(), "jpg","List");
            GameObject.Find("Music").GetComponent<LoadingScript>().loadTempImage(sceneIdentifier);
            
        } 
        else if (identifer == 1)
        {
            Sharing.sharing.ShareScreenshotWithText(texture);
        }
        else if (identifer == 2)
        {
            NativeGallery.Permission permission =NativeGallery.SaveImageToGallery(texture, "Gems Coloring", "Gem_" + System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss")+ ".png", null);
            if (permission == NativeGallery.Permission.Granted)
            {
                Toast.current.Show("Saved to Gallery " , 1.5f);
            }
            
        }
        
    }

    /// <summary>
    /// Scales the texture so its longer side is imageSizeLimit and keeps the aspect ratio. 512 by
    /// 300 gives ratio 2 and a size of 256 by 150, while 200 by 100 stays as it is.
    /// </summary>
    public Vector2 textureSizeCalculation()
    {
        float ratio = 1;
        if (texture.width > imageSizeLimit || texture.height > imageSizeLimit)
        {
            if (texture.width > texture.height)
            {
                ratio = (float)texture.width / imageSizeLimit;
            }
            else
            {
                ratio = (float)texture.height / imageSizeLimit;
            }
        }
        return new Vector2(texture.width / ratio, texture.height / ratio);
    }

}
