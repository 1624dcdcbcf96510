/*
 * A panel on PanelManager's stack: a BaseBar whose skin PanelManager parents under its layer.
 */
using UnityEngine;

public class BasePanel : BaseBar
{
    // A panel may set another layer in OnInit.
    public PanelManager.Layer layer = PanelManager.Layer.Panel;
}
