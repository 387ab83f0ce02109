// Stand-in for the world map asset: a map component whose countries are the children Countries/<map index>;
// flying and blinking are only recorded and logged, a touch on a country raises OnCountryClick.
using UnityEngine;

public class WorldMap : MonoBehaviour
{
    public delegate void OnCountryClickEvent(int countryIndex, int regionIndex);
    public event OnCountryClickEvent OnCountryClick;

    public int flyToCountry = -1;
    public int blinkCountry = -1;
    public string earthStyle;
    float zoomLevel = 1f;

    public float GetZoomLevel()
    {
        return zoomLevel;
    }

    public void RestyleEarthOnScenario(string style)
    {
        earthStyle = style;
        Debug.Log("map: earth style " + style);
    }

    /// <summary>
    /// The duration is ignored and the zoom level is set at once. The real map animates the flight
    /// over that time.
    /// </summary>
    public void FlyToCountry(int countryIndex, float duration, float zoom)
    {
        flyToCountry = countryIndex;
        zoomLevel = zoom;
        Debug.Log("map: fly to country " + countryIndex + " zoom " + zoom);
    }

    public void BlinkCountry(int countryIndex)
    {
        blinkCountry = countryIndex;
        Debug.Log("map: blink country " + countryIndex);
    }

    // the host's touch on a country
    public void ClickCountry(int countryIndex)
    {
        if (OnCountryClick != null)
        {
            OnCountryClick(countryIndex, 0);
        }
        EasyTouch.RaiseTouchUp(new Gesture());
    }
}
