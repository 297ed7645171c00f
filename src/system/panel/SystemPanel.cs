/*============================================================================*/
/** 
                            [ SystemPanel.cs ]
  
  キーボードパネル
*/
/*============================================================================*/
namespace system.panel{
/// <summary>
/// Keyboard input panel that passes everything through to kfw.panel.MainPanel. The long constructor
/// defaults to FormDefines.MAX_NAME_LENGTH characters and alphabet input mode.
/// </summary>
public class InputPanel : kfw.panel.MainPanel {
    public InputPanel() : base(){}

    public InputPanel(string label, string defaultText, int maxLength = FormDefines.MAX_NAME_LENGTH, int inputMode = kfw.panel.MainPanel.INPUT_MODE_ALPHABET, string itemName = null) : base(label, defaultText, maxLength, inputMode, itemName){}

    /// <summary>
    /// Both Show overrides only call the base: one returns a string, the other takes a finish
    /// callback.
    /// </summary>
    public override string Show(bririlin.unity.ui.Canvas canvas){
        return base.Show(canvas);
    }

    public override void Show(bririlin.unity.ui.Canvas canvas, kfw.panel.MainPanel.OnFinishMethod onFinishMethod){
        base.Show(canvas, onFinishMethod);
    }
}
}
