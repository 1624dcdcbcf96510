using UnityEngine;
using UnityEngine.UI;

public class Grid : MonoBehaviour
{
    // Skin
    public static string skinPath = "Bag/Grid";

    // Grid Object
    public Image gridImage = null;
    public Text gridNum = null;

    // Skin
    public GameObject skin = null;

    // Item
    public BaseItem item = null;

    // Select State
    public bool IsSelect = false;

    // Initialize
    private void Init(GameObject _skin = null)
    {
        // Create Prefab When Skin Is Null
        if (_skin == null)
        {
            // Create Prefab
            GameObject prefab = ResManager.LoadPrefab(skinPath);
            skin = GameObject.Instantiate(prefab);
        }
        else
        {
            skin = _skin;
        }


        // Set Image(Child)
        gridImage = skin.transform.Find("GridImage").GetComponent<Image>();
        OutlineController.SetOutlineMaterial(gridImage);

        // Set Number(Child)
        gridNum = skin.transform.Find("GridNum").GetComponent<Text>();
        gridNum.color = Color.white;
    }

    // Create A Grid And Add To Target
    public static Grid Create(Transform parent)
    {
        // Create Grid
        Grid grid = parent.gameObject.AddComponent<Grid>();

        // Initialize
        grid.Init();

        // Load Grid
        grid.skin.transform.SetParent(parent, false);

        // Return Grid
        return grid;
    }

    // Set A Grid And Add To Target
    public static Grid Set(GameObject _skin)
    {
        // Create Grid
        Grid grid = _skin.transform.parent.gameObject.AddComponent<Grid>();

        // Initialize
        grid.Init(_skin);

        // Return Grid
        return grid;
    }

    // Select
    public void Select()
    {
        IsSelect = true;
        OutlineController.ShowOutline(gridImage, 30);
    }

    // Release
    public void Release()
    {
        IsSelect = false;
        OutlineController.HideOutline(gridImage);
    }

    private void Update()
    {
        if (BagPanel.IsActive == true)
        {
            // Select Button
            if (Input.GetMouseButtonDown(0) && Signal.GLOBALPAUSE == false && Signal.IsMouseOnUI<Image>(gridImage))
            {
                if (IsSelect)
                {
                    Release();
                }
                else
                {
                    Select();
                }
            }
        }

        // Release When Bag Close
        else
        {
            if (IsSelect == true)
            {
                Release();
            }
        }
    }
}
