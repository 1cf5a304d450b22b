/*
 * The map screen. Init records the camera's default zoom and restores the zoom from the last
 * visit. It then places the character marker and pans the scroll panel using the character's world
 * position scaled by offsets, and refreshes every Location. Close saves the current zoom and
 * resets the camera, so the next Init reads the default size again before restoring the saved one.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapView : View {

    public Camera zoomCamera;

    public UIScrollView scrollView;

    public UIPanel scrollpanel;

    public GameObject locations;

    public GameObject character;

    float size;

    float savedZoom;

    // Position Factors to adjust Icon Position based on location (differs because of 16:9)
    public float offsetX = 0.0f;
    public float offsetY = 0.0f;

    public float offsetXPanning = 0.0f;
    public float offsetYPanning = 0.0f;

    private System.Collections.Generic.List<string> visibleLocations = new System.Collections.Generic.List<string>();


    public override void Init(object data, object secondaryData = null)
    {
        // Because Close puts the size back, this reads the default even on later openings. A
        // savedZoom of 0 means the map has never been closed.
        this.size = this.zoomCamera.orthographicSize;
        if (this.savedZoom != 0)
        {
            this.zoomCamera.orthographicSize = this.savedZoom;
        }

        Vector3 cp = MonoSingleton<CharacterMovement>.Instance.GetPosition();
        // For example, cp.x = 10 with offsetX = 2 puts the marker at local x = 20; z is copied
        // unchanged.
        this.character.transform.localPosition = new Vector3(cp.x * this.offsetX, cp.y * offsetY, cp.z);
        // The clip offset and the panel position get the same scaled values. With cp.y = 5 and
        // offsetYPanning = -3, both get y = -15.
        this.scrollpanel.clipOffset = new Vector2(cp.x * this.offsetXPanning, cp.y * this.offsetYPanning);
        this.scrollpanel.transform.localPosition = new Vector3(cp.x * this.offsetXPanning, cp.y * this.offsetYPanning);


        foreach (Transform child in this.locations.transform)
        {
            Location location = child.GetComponent<Location>();
            if (location != null)
            {
                location.Setup();
            }
        }
        
    }
    public void CheckMapOne()
    {
    }

    public void CheckMapTwo()
    {
    }

    private List<string> GetActiveMapLocationsString() 
    {
        var mapLocations = new List<string>();
        
        foreach (Transform location in locations.transform)
        {
            // activeInHierarchy leaves out the locations that Setup has hidden.
            if (location.gameObject.activeInHierarchy)
            {
                mapLocations.Add(location.name);
            }
        }
        return mapLocations;
    }

    public override void Close()
    {
        base.Close();
        // The zoom is saved before the reset; in the other order the default would be saved.
        this.savedZoom = this.zoomCamera.orthographicSize;
        this.zoomCamera.orthographicSize = this.size;
    }
}
