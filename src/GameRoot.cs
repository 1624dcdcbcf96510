/*
 * Startup script. It initialises the panel and canvas managers, opens the pause, settings and bag
 * panels, fills a test bag with two potion items and opens the title menu. Tab toggles the bag
 * only while the game is not paused.
 */
using UnityEngine;

public class GameRoot : MonoBehaviour
{
    Bag testBag=new Bag();
    Equipment testEquipment=new Equipment();
    void Start()
    {
        PanelManager.Init();
        CanvasManager.Init();
        BarManager.Init();
        PanelManager.Open<PausePanel>();
        PanelManager.Open<SettingPanel>();
        PanelManager.Open<BagPanel>();
        BaseItem nitem = new BaseItem();
        nitem.itemImage = ResManager.LoadSprite("Bag/water");
        nitem.itemName = "药水";
        nitem.itemNum = 1;
        BaseItem nitem2 = new BaseItem();
        nitem2.itemImage = ResManager.LoadSprite("Bag/fakewater");
        nitem2.itemName = "药水2";
        nitem2.itemNum = 1;
        testBag.Add(nitem);
        // Adding the same instance again merges by name, so the bag ends up with that entry at
        // itemNum 2, plus nitem2.
        testBag.Add(nitem);
        testBag.Add(nitem2);
        MainCanvas.Open();
    }
    void Update() 
    {
        if(Input.GetKeyDown(KeyCode.Tab)&&Signal.GLOBALPAUSE==false)
        {
            if(BagPanel.IsActive)
            {
                BagPanel.Close();
            }
            else
            {
                BagPanel.Open(testBag,testEquipment);
            }
        }
    }
}
