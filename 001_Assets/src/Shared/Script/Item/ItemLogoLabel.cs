/*
 * Wraps the transform and the SurfaceAlpha component as logo properties. Each setter stores its
 * value and pushes it to the transform or alpha. Position is multiplied per axis by
 * scalingPosition, and scale by scalingScale and size. Setting size reapplies scale.
 * AfterImageUpdate mirrors this label's state onto a second label, myAfterImage.
 */
using UnityEngine;

[RequireComponent(typeof(SurfaceAlpha))]
public class ItemLogoLabel : MonoBehaviour
{
    public void AfterImageUpdate()
    {
        // Does nothing while _afterImageCount is 0. Otherwise it first updates the afterimage's
        // own afterimage, then copies this label's state or hides it.
        if (_afterImageCount > 0)
        {
            myAfterImage.AfterImageUpdate();
            if (_afterImageViewCount > 0)
            {
                //値の設定
                myAfterImage.position = position;
                myAfterImage.scale = scale;
                myAfterImage.angles = angles;
                myAfterImage.alpha = alpha;
            }
            else
            {
                // The afterimage is hidden instead of being given this label's state.
                myAfterImage.alpha = 0;
            }
        }
    }

    public Vector2 size
    {
        get { return _size; }
        set
        {
            _size = value;
            // Reassigning scale recomputes localScale with the new size.
            scale = _scale;
        }
    }

    public Vector3 position
    {
        get { return _position; }
        set
        {
            _position = value;
            Vector3 newPosition = _position;
            newPosition.x *= scalingPosition.x;
            newPosition.y *= scalingPosition.y;
            newPosition.z *= scalingPosition.z;
            transform.localPosition = newPosition;
        }
    }

    public Vector3 scale
    {
        get { return _scale; }
        set
        {
            _scale = value;
            Vector3 newScale = _scale;
            // For example, scale (1,1,1) with size (256,64) gives a localScale of (256,64,1). z
            // ignores size.
            newScale.x *= scalingScale.x * _size.x;
            newScale.y *= scalingScale.y * _size.y;
            newScale.z *= scalingScale.z;
            transform.localScale = newScale;
        }
    }

    public Vector3 angles
    {
        get { return _angles; }
        set
        {
            _angles = value;
            transform.localEulerAngles = _angles;
        }
    }

    public float alpha
    {
        get { return _alpha; }
        set
        {
            _alpha = value;
            // GetComponent runs on every set. RequireComponent guarantees that SurfaceAlpha
            // exists.
            GetComponent<SurfaceAlpha>().alpha = _alpha;
        }
    }

    private Vector2 _size;
    private Vector3 _position;
    private Vector3 _scale = new Vector3(1, 1, 1);
    private Vector3 _angles;
    private float _alpha;

    private Vector3 scalingPosition = new Vector3(1, 1, 1);
    private Vector3 scalingScale = new Vector3(1, 1, 1);

    private int _afterImageCount;
    private int _afterImageViewCount;
    private ItemLogoLabel myAfterImage;
}
