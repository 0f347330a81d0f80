/*
 * Plain data for one tab in UIBase.BindTab: button, label, active and inactive visuals, page,
 * callbacks and click cooldown.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleTab
{
    public delegate bool ToggleEnableAction();

    public Button m_TabBtn;
    public Text m_TabText;
    public Image m_ActiveObj;
    public GameObject m_NoActiveObj;
    public GameObject m_TabPanel;
    public System.Action m_ToggleAction;
    public ToggleEnableAction m_ToggleEnableAction = null;
    public float m_ProtectTime;
}
