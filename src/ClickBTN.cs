using UnityEngine;
using UnityEngine.EventSystems;

public class ClickBTN : BTN_Base, IPointerClickHandler
{
    // Use this for initialization
    void Start()
    {
        Controller = GlobalSetting.core.GetController();
    }

    #region IPointerClickHandler implementation
    /// <summary>
    /// Forwards the clicked object to the scene controller. Clicks arriving with no controller set
    /// are dropped.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (Controller != null)
        {
            Controller.BTNProc(gameObject);
        }
    }
    #endregion
}
