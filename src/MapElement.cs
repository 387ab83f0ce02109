/*
 * Moves a sprite along a VectorLine spline on the world map. Type 0 (history) runs at speed 0.5
 * back and forth forever with the line hidden. Any other type (combat) runs once at 0.02, drawing
 * the line in translucent red and scrolling its texture in Update. Init reparents the "/line"
 * object under the map before starting the forward coroutine, and Destroy removes that object and
 * this one.
 */
using System.Collections;
using Vectrosity;
using UnityEngine;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class MapElement : MonoBehaviour
{
    private VectorLine line;
    private SpriteRenderer spr;
    private float moveSpeed;
    private bool isLoop;
    private bool isShowLine;
    private GameObject lineGo;
    private float distance;

    public void Init(VectorLine line, int type)
    {
        spr = GetComponent<SpriteRenderer>();
        // This is the straight gap between the end points, not the curve length, and each frame's
        // step is divided by it. Example: with distance 10 and speed 0.5, each second adds 0.05 to
        // the 0 to 1 position, so a pass takes about 20 seconds.
        distance = Vector3.Distance(line.points3[0], line.points3[line.points3.Count - 1]);
        this.line = line;
        if (type == 0) //history
        {
            moveSpeed = 0.5f;
            isLoop = true;
            isShowLine = false;
        }
        else //combat
        {
            moveSpeed = 0.02f;
            isShowLine = true;
            isLoop = false;
            line.Draw3D();
            line.alignOddWidthToPixels = true;
            line.color = new Color(0.8f, 0.1f, 0.1f, 0.6f);
        }

        lineGo = GameObject.Find("/line");
        lineGo.transform.SetParent(MapMgr.instance.map.transform);
        lineGo.transform.localScale = Vector3.one;
        lineGo.transform.localPosition = Vector3.zero;
        lineGo.layer = LayerMask.NameToLayer("WorldMap");

        line.MakeSpline(line.points3.ToArray(), line.points3.Count - 1);
        StartCoroutine(MoveSpline(line));
    }

    IEnumerator MoveSpline(VectorLine line)
    {
        spr.enabled = false;
        // Each pass starts with the sprite hidden for a random 0 to 2 seconds, which staggers
        // elements started together.
        yield return new WaitForSeconds(Random.Range(0f, 2f));
        spr.enabled = true;
        float dist = 0;
        while (dist < 1)
        {
            int j = 1;
            transform.localPosition = line.GetPoint3D01(dist, out j);
            yield return null;
            dist += Time.deltaTime * moveSpeed / distance;
        }
        if (isLoop)
        {
            StartCoroutine(MoveSplineReverse(line));
        }
        yield return null;
    }

    IEnumerator MoveSplineReverse(VectorLine line)
    {
        spr.enabled = false;
        yield return new WaitForSeconds(Random.Range(0f, 2f));
        spr.enabled = true;
        float dist = 1;
        while (dist > 0)
        {
            int j = 1;
            transform.localPosition = line.GetPoint3D01(dist, out j);
            yield return null;
            dist -= Time.deltaTime * moveSpeed / distance;
        }
        if (isLoop)
        {
            StartCoroutine(MoveSpline(line));
        }
        yield return null;
    }

    void Update()
    {
        if (line != null)
        {
            if (isShowLine)
            {
                // The offset runs from 0 down toward -1 and wraps twice a second, so the dashes
                // keep scrolling.
                line.textureOffset = -Time.time * 2 % 1;
            }
        }
    }

    public void Destroy()
    {
        Destroy(lineGo);
        line = null;
        Destroy(gameObject);
    }

    private void OnDestroy()
    {
        Log.Debug("map element : OnDestroy");
    }
}
