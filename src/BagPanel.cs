using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BagPanel : BasePanel
{
    // Close Group
    private Button CloseButton = null;

    // Bag Group
    public static Transform BagRoot = null;
    public static Transform ItemBox = null;
    public static Bag bag = null;
    private Button UseButton = null;
    private Button CraftButton = null;
    private Button DeleteButton = null;
    private Button DeleteAllButton = null;

    // Equipment Group
    public static Transform EquipmentRoot = null;
    public static Equipment equipment = null;

    // QuickBag Group
    public static Transform QuickBagRoot = null;

    // Grid Group
    public static List<Grid> Grids = new List<Grid>();
    public static Grid ArmsGrid = null;
    public static Grid ArmorGrid = null;
    public static Grid FlashlightGrid = null;

    // Static Value Group
    public static bool IsActive = false;

    // Static Function Group
    public static void Open(Bag _bag, Equipment _equipment)
    {
        // if Bag Is Not Active, Show It
        if (!IsActive)
        {
            // Pause Game
            Signal.SetSingal("ACTIONPAUSE", true);

            // Push Panel
            PanelManager.PushPanel("BagPanel");

            // Update Active State
            IsActive = true;

            // Update Bag and Equipment
            bag = _bag;
            equipment = _equipment;

            // Update Grid
            UpdateAllGrid();
        }
    }
    public static void Close()
    {
        // if Bag Is Active, Close It
        if (IsActive)
        {
            // Pop Panel
            PanelManager.PopPanel();

            // UnPause Game
            Signal.SetSingal("ACTIONPAUSE", false);

            // Update Active State
            IsActive = false;
        }
    }
    public override void OnInit()
    {
        skinPath = "Panel/BagPanel";
    }

    // Close Button
    public void CloseButtonOnClick()
    {
        // Close
        Close();
    }

    // Use Button
    public void UseButtonOnClick()
    {
        // Find First Selected Grid
        foreach (Grid grid in Grids)
        {
            if (grid.IsSelect)
            {
                // Get An Unequipment From Equip Func
                BaseItem unequipment = equipment.Equip("Arms", grid.item);

                // Remove Item From Bag
                bag.Remove(grid.item, grid.item.itemNum);

                // Add Unequipment Into Bag (May Be Null)
                bag.Add(unequipment);

                // Update All Grid
                UpdateAllGrid();
                return;
            }
        }
    }

    // Craft Button
    public void CraftButtonOnClick()
    {

    }

    // Delete Button
    public void DeleteButtonOnClick()
    {
        // Find First Selected Grid
        foreach (Grid grid in Grids)
        {
            if (grid.IsSelect)
            {
                // Remove One Item From Bag
                bag.Remove(grid.item, 1);
                return;
            }
        }
    }

    // Delete All Button
    public void DeleteAllButtonOnClick()
    {
        // Create Remove List
        List<BaseItem> removeList = new List<BaseItem>();

        // Find All Selected Grid Item And Insert It Into Remove List
        foreach (Grid grid in Grids)
        {
            if (grid.IsSelect)
            {
                removeList.Add(grid.item);
            }
        }

        //Remove All
        bag.RemoveAll(removeList);
    }

    public override void OnShow(params object[] para)
    {
        // Find Root
        BagRoot = skin.transform.Find("Bag");
        ItemBox = BagRoot.transform.Find("ItemBox");
        EquipmentRoot = skin.transform.Find("Equipment");
        QuickBagRoot = skin.transform.Find("QuickBag");

        // Find Button
        CloseButton = skin.transform.Find("CloseButton").GetComponent<Button>();
        UseButton = BagRoot.transform.Find("UseButton").GetComponent<Button>();
        CraftButton = BagRoot.transform.Find("CraftButton").GetComponent<Button>();
        DeleteButton = BagRoot.transform.Find("DeleteButton").GetComponent<Button>();
        DeleteAllButton = BagRoot.transform.Find("DeleteAllButton").GetComponent<Button>();

        // Set Button Interactable
        UseButton.interactable = false;
        CraftButton.interactable = false;
        DeleteButton.interactable = false;
        DeleteAllButton.interactable = false;

        // Add Listener
        CloseButton.onClick.AddListener(CloseButtonOnClick);
        UseButton.onClick.AddListener(UseButtonOnClick);
        CraftButton.onClick.AddListener(CraftButtonOnClick);
        DeleteButton.onClick.AddListener(DeleteButtonOnClick);
        DeleteAllButton.onClick.AddListener(DeleteAllButtonOnClick);

        // Set Grid
        ArmsGrid = Grid.Set(EquipmentRoot.transform.Find("ArmsGrid").gameObject);
        ArmorGrid = Grid.Set(EquipmentRoot.transform.Find("ArmorGrid").gameObject);
        FlashlightGrid = Grid.Set(EquipmentRoot.transform.Find("FlashlightGrid").gameObject);
    }

    // Insert Grid
    private static Grid InsertGrid(BaseItem item)
    {
        // Create Grid
        Grid grid = Grid.Create(ItemBox);

        // Set Grid Image, Number(Maybe) And Item
        grid.gridImage.sprite = item.itemImage;
        grid.gridNum.text = item.itemNum.ToString();
        if (item.itemNum == 1)
        {
            grid.gridNum.color = Color.clear;
        }
        grid.item = item;

        // Return Grid
        return grid;
    }

    // Update Grid
    public static void UpdateGrid(Grid grid, BaseItem item)
    {
        // if Item Is Null, Return
        if (item == null)
        {
            return;
        }

        // Update Grid Image, Number(Maybe) And Item
        grid.gridImage.sprite = item.itemImage;
        grid.gridNum.text = item.itemNum.ToString();

        grid.gridNum.color = Color.white;
        if (item.itemNum == 1)
        {
            grid.gridNum.color = Color.clear;
        }

        grid.item = item;
    }

    // Update Equipment Grid
    public static void UpdateEquipmentGrid()
    {
        UpdateGrid(ArmsGrid, equipment.Arms);
        UpdateGrid(ArmorGrid, equipment.Armor);
        UpdateGrid(FlashlightGrid, equipment.Flashlight);
    }

    // Update All Grid
    public static void UpdateAllGrid()
    {
        if (IsActive == true)
        {
            // Destroy Skin Grid
            for (int i = 0; i < ItemBox.transform.childCount; ++i)
            {
                Destroy(ItemBox.transform.GetChild(i).gameObject);
            }

            // Destroy Script Grid
            foreach (Grid grid in Grids)
            {
                Destroy(grid);
            }

            // Clear Grids
            Grids.Clear();

            // Update Bag
            if (bag != null)
            {
                // Insert New Grid
                for (int i = 0; i < bag.itemList.Count; ++i)
                {
                    Grids.Add(InsertGrid(bag.itemList[i]));
                }
            }

            // Update Equipment
            UpdateEquipmentGrid();
        }
    }

    private void Update()
    {
        if (IsActive == true)
        {
            // Find Number Of Selected Grid
            int Count = 0;
            for (int i = 0; i < Grids.Count; ++i)
            {
                if (Grids[i].IsSelect)
                {
                    ++Count;
                }
            }

            // Update Buttons
            bool isUse = (Count == 1);
            bool isCraft = false;
            bool isDelete = (Count == 1);
            bool isDeleteAll = (Count >= 1);

            // Set Interactable
            UseButton.interactable = isUse;
            CraftButton.interactable = isCraft;
            DeleteButton.interactable = isDelete;
            DeleteAllButton.interactable = isDeleteAll;
        }
    }
}
