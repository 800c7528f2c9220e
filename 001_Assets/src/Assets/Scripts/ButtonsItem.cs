/*
 * Holds only the ButtonEvents enum, whose values pick each Param entry's press and release action.
 */
using UnityEngine;

public class ButtonsItem : MonoBehaviour {
    public enum ButtonEvents
    {
        scale,
        position,
        open,
        call_method,
        audio,
        audio_press_down,
        bubble,
        position_drag,
        boolean,
        scale_ping_pong,
        active,
        call_method_down,
        put_on_sale_method,
    }
}
