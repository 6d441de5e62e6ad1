/*
 * Mirrors four UI slider values into text labels and writes them straight into fields of the
 * linked HelicopterController, so flight tuning can change while playing. The whole panel switches
 * itself off at start unless the in-game GUI manager asks for the debug panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebudPanelController : MonoBehaviour
{
    public Text YaxixRotationValueText;
    public Text XAxixRotationValueText;
    public Text ForwardSpeedValueText;
    public Text maxZtiltAngleText;

    public HelicopterController heli;


    // Use this for initialization
    void Start ()
    {
        if (!GUIManagerInGame.Instance.ShowHeliDebugPanel)
        {
            gameObject.SetActive(false);
        }
    }

    
    

    /// <summary>
    /// Each handler takes the Slider itself, labels its raw value and overwrites the matching
    /// helicopter field with no clamping.
    /// </summary>
    public void OnYaxixRotationChanged(Slider slider)
    {
        YaxixRotationValueText.text = slider.value.ToString();
        heli.TurnForce = slider.value;
    }

    public void OnXaxixRotationChanged(Slider slider)
    {
        XAxixRotationValueText.text = slider.value.ToString();
        heli.HellicopterSpeedMultiplyerForJoyStick = slider.value;
    }
    public void OnForwardSpeedChanged(Slider slider)
    {
        ForwardSpeedValueText.text = slider.value.ToString();
        heli.ForwardForce = slider.value;

    }
    public void OnMaxMinClampAngleValueChanged(Slider slider)
    {
        maxZtiltAngleText.text =slider.value.ToString();
        heli.maxZTiltAngle = slider.value;
    }

}
