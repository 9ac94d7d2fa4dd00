/*
 * On Start, picks the canvas reference resolution by screen orientation and gives the cross-promo
 * panel a fixed size.
 */
using UnityEngine;

public class ResizeCrossPromo : MonoBehaviour
{
    [SerializeField] private GameObject _voodooCrossPromo;
    
    void Start()
    {
        ResizeDefaultFormat();
    }

    void ResizeDefaultFormat()
    {
        // Width/height at or below 1 (square or portrait) uses 1080×1920; a 1920×1080 screen gives
        // 1.78 and so uses 1920×1080.
        GetComponent<UnityEngine.UI.CanvasScaler>().referenceResolution = (float)Screen.width / Screen.height <= 1f ? new Vector2(1080, 1920) : new Vector2(1920, 1080);
        
        _voodooCrossPromo.GetComponent<RectTransform>().sizeDelta = new Vector2(423.52942f, 488.2353f);
    }
}
