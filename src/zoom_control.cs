using UnityEngine;

/// <summary>
/// On "Player": switches its camera between the normal and the zoomed view.
/// </summary>
public class zoom_control: MonoBehaviour {

    public float normalView = 60;
    public float zoomView = 30;
    public float step = 5;
    bool isZoom;

    void Zoom() {
        isZoom = !isZoom;
        camera.fieldOfView = isZoom ? zoomView : normalView;
    }

    // 1 narrows the zoomed view, -1 widens it.
    void ZoomAdjust(int dir) {
        zoomView -= dir * step;
        if (isZoom) {
            camera.fieldOfView = zoomView;
        }
    }
}
