/*
 * Pins its object to a corner, an edge midpoint or the center of the main camera's view by turning
 * a viewport point into a world position. It does this once at start and again whenever R is
 * pressed.
 */
using UnityEngine;

public class MySetAnchor : MonoBehaviour {

    public MyAnchorPoint _MyAnchorPoint;

	void Start () {
        SetAnchorMethod();
	}

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            SetAnchorMethod();
        }
    }

    void SetAnchorMethod()
    {
        if (_MyAnchorPoint == MyAnchorPoint.LeftBottom)
        {
            // Viewport x and y run from 0 to 1 starting at the bottom-left, and z = 10 puts the
            // point 10 units in front of the camera; e.g. an orthographic size 5 camera at the
            // origin looking along +z with aspect 0.5625 gives LeftBottom at (-2.8125, -5, 10).
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 10));
        }
        else if (_MyAnchorPoint == MyAnchorPoint.RightBottom)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, 10));
        }
        else if (_MyAnchorPoint == MyAnchorPoint.TopLeft)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0, 1, 10));
        }
        else if (_MyAnchorPoint == MyAnchorPoint.TopRight)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, 10));
        }
        else if (_MyAnchorPoint == MyAnchorPoint.CenterBottom)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0, 10));
        }
        else if (_MyAnchorPoint == MyAnchorPoint.CenterTop)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 1, 10));
        }
        else if (_MyAnchorPoint == MyAnchorPoint.CenterLeft)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0, 0.5f, 10));
        }
        else if (_MyAnchorPoint == MyAnchorPoint.CenterRight)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1, 0.5f, 10));
        }
        else if (_MyAnchorPoint == MyAnchorPoint.Center)
        {
            transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 10));
        }
    }

	/// <summary>
	/// Each value maps to one branch in SetAnchorMethod, so a new value needs its own branch or the
	/// position is left unchanged.
	/// </summary>
	public enum MyAnchorPoint
	{
		LeftBottom,
		RightBottom,
		TopLeft,
		TopRight,
		CenterBottom,
		CenterTop,
		CenterLeft,
		CenterRight,
		Center
	}
}
