// Stand-in for the Daikon Forge GUI library: the controls the scripts use, the hit test, and the click and drag-and-drop events it sends.
using UnityEngine;

public class dfControl : MonoBehaviour
{
    public bool IsVisible = true;
    public bool IsEnabled = true;
    // Where the control sits on the screen, in pixels from the bottom left, for hit testing.
    public Rect ScreenRect;

    // Visible itself, on an active object, and inside visible controls only.
    public bool IsShown
    {
        get
        {
            if (!gameObject.activeInHierarchy) return false;
            for (Transform t = transform; t != null; t = t.parent)
            {
                dfControl c = t.GetComponent<dfControl>();
                if (c != null && !c.IsVisible) return false;
            }
            return true;
        }
    }
}

public class dfLabel : dfControl
{
    public string Text = "";
    public Color Color = Color.white;
}

public class dfButton : dfControl
{
    public string Text = "";
    public string BackgroundSprite = "";
}

public class dfPanel : dfControl
{
}

public class dfProgressBar : dfControl
{
    public float Value;
    public float MinValue;
    public float MaxValue = 100f;
}

public class dfSlider : dfControl
{
    public float Value;
    public float MinValue;
    public float MaxValue = 1f;
}

public class dfCheckbox : dfControl
{
    public bool IsChecked;
}

public enum dfDragDropState { None, Dragging, Dropped, Denied }

public class dfDragEventArgs
{
    public object Data;
    public dfDragDropState State;

    // Marks the event as handled; nothing else listens here.
    public void Use() { }
}

public class dfGUIManager : MonoBehaviour
{
    // The topmost shown control under the point; a control made later lies above one made earlier.
    public dfControl HitTest(Vector2 screenPosition)
    {
        dfControl hit = null;
        foreach (dfControl c in Object.FindObjectsOfType<dfControl>())
        {
            if (c.IsShown && c.ScreenRect.Contains(screenPosition)) hit = c;
        }
        return hit;
    }

    // A click at a point of the control: a checkbox toggles and a slider takes the value under the
    // point, then OnClick goes to the components of the control's object.
    public static void Click(dfControl control, Vector2 point)
    {
        dfCheckbox box = control as dfCheckbox;
        if (box != null) box.IsChecked = !box.IsChecked;
        dfSlider slider = control as dfSlider;
        if (slider != null)
        {
            float part = Mathf.Clamp01((point.x - control.ScreenRect.x) / control.ScreenRect.width);
            slider.Value = slider.MinValue + part * (slider.MaxValue - slider.MinValue);
        }
        Engine.Send(control.gameObject, "OnClick", control);
    }

    // A drag that starts only if the source sets the Dragging state; the drop goes to the target, and
    // the end back to the source.
    public static void Drag(dfControl source, dfControl target)
    {
        dfDragEventArgs args = new dfDragEventArgs();
        Engine.Send(source.gameObject, "OnDragStart", source, args);
        if (args.State != dfDragDropState.Dragging) return;
        if (target != null) Engine.Send(target.gameObject, "OnDragDrop", target, args);
        if (args.State == dfDragDropState.Dragging) args.State = dfDragDropState.Denied;
        Engine.Send(source.gameObject, "OnDragEnd", source, args);
    }
}
