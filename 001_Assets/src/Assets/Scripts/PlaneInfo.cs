/*
 * Reshapes a four-vertex quad mesh in play mode or in the editor. It sizes the quad, moves its
 * vertices so the chosen anchor point sits at the local origin, and rewrites its UVs to show a
 * sub-rectangle of the texture. InfoUpdate must run first, because it finds which vertex is which
 * corner from its UV and takes the edge directions from their positions. Setters apply changes at
 * once, or raise flags that Update applies while no mesh is present, and an optional BoxCollider
 * is kept matched.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
public class PlaneInfo : MonoBehaviour
{
    public enum Anchor { LowerLeft, LowerCenter, LowerRight, MiddleLeft, MiddleCenter, MiddleRight, UpperLeft, UpperCenter, UpperRight };
    /// <summary>
    /// These flags are checked by Update and start true, so the first frame applies the serialized
    /// size, anchor and UVs.
    /// </summary>
    bool meshChanged = true;
    bool uvChanged = true;

    /// <summary>
    /// The anchor and UV setters call InfoUpdate while this is false, because they need the corner
    /// indices below.
    /// </summary>
    [SerializeField]
    bool isInfoUpdated = false;
    [SerializeField]
    int lowerLeftIndex = 0;
    [SerializeField]
    int lowerRightIndex = 0;
    [SerializeField]
    int upperLeftIndex = 0;
    [SerializeField]
    int upperRightIndex = 0;
    /// <summary>
    /// These are unit directions of the quad's top and left edges, and the Size fields are these
    /// vectors scaled by baseSize.
    /// </summary>
    [SerializeField]
    Vector3 horizontalVector = Vector3.zero;
    [SerializeField]
    Vector3 verticalVector = Vector3.zero;
    [SerializeField]
    Vector3 horizontalSize = Vector3.zero;
    [SerializeField]
    Vector3 verticalSize = Vector3.zero;



    [SerializeField]
    Vector2 _baseSize = new Vector2(1f, 1f);
    public Vector2 baseSize
    {
        set
        {
            _baseSize = value;
            // This only flags the change, so a new size takes effect on the next Update.
            meshChanged = true;
        }
        get
        {
            return _baseSize;
        }
    }
    [SerializeField]
    Anchor _anchor = Anchor.MiddleCenter;
    public Anchor anchor
    {
        set
        {
            _anchor = value;
            if (mesh == null)
            {
                meshChanged = true;
                return;
            }

            if (!isInfoUpdated)
                InfoUpdate();
            
            // Outside play mode the sizes are reset to the unit edge vectors, so this rebuild uses
            // a 1 by 1 quad regardless of baseSize.
            if (!Application.isPlaying)
            {
                horizontalSize = horizontalVector;
                verticalSize = verticalVector;
            }
            
            anchorUpdate();
        }
        get
        {
            return _anchor;
        }
    }

    [SerializeField]
    Vector2 _uvSize = new Vector2(1f, 1f);
    public Vector2 uvSize
    {
        set
        {
            _uvSize = value;
            if (mesh == null)
            {
                uvChanged = true;
                return;
            }

            if(!isInfoUpdated)
                InfoUpdate();

            UVUpdate();
        }
        get
        {
            return _uvSize;
        }
    }
    [SerializeField]
    Vector2 _uvPosition = new Vector2(0f, 0f);
    public Vector2 uvPosition
    {
        set
        {
            _uvPosition = value;
            if (mesh == null)
            {
                uvChanged = true;
                return;
            }

            if (!isInfoUpdated)
                InfoUpdate();

            UVUpdate();
        }
        get
        {
            return _uvPosition;
        }
    }



    Mesh mesh
    {
        get
        {
            // In play mode MeshFilter.mesh gives a per-object instance, so the shared asset is
            // left alone, while in the editor sharedMesh is edited directly.
            if (Application.isPlaying)
                return GetComponent<MeshFilter>().mesh;
            else
                return GetComponent<MeshFilter>().sharedMesh;
        }
    }

    void Start()
    {
        InfoUpdate();
    }

    void Update()
    {
        if (mesh == null)
            return;

        if (meshChanged)
        {
            BaseSizeUpdate();
            anchorUpdate();
            meshChanged = false;
        }
        if (uvChanged)
        {
            UVUpdate();
            uvChanged = false;
        }
    }


    public void InfoUpdate()
    {
        // UVs are compared exactly with 0 and 1, so the mesh needs at least four vertices whose
        // corner UVs hold exactly those values, and an unmatched corner keeps its previous index.
        for (int i = 0; i < 4; i ++)
        {
            if (mesh.uv[i].x == 0f && mesh.uv[i].y == 0f)
                lowerLeftIndex = i;
            else if (mesh.uv[i].x == 1f && mesh.uv[i].y == 0f)
                lowerRightIndex = i;
            else if (mesh.uv[i].x == 0f && mesh.uv[i].y == 1f)
                upperLeftIndex = i;
            else if (mesh.uv[i].x == 1f && mesh.uv[i].y == 1f)
                upperRightIndex = i;
        }

        horizontalVector = Vector3.Normalize(mesh.vertices[upperRightIndex] - mesh.vertices[upperLeftIndex]);
        verticalVector = Vector3.Normalize(mesh.vertices[upperLeftIndex] - mesh.vertices[lowerLeftIndex]);
        horizontalSize = horizontalVector;
        verticalSize = verticalVector;

        isInfoUpdated = true;
    }

    public void BaseSizeUpdate()
    {
        horizontalSize = horizontalVector * _baseSize.x;
        verticalSize = verticalVector * _baseSize.y;
        
        // The collider is optional, and its size is the quad's diagonal, which for edges along x
        // and y is (width, height, 0).
        BoxCollider col = GetComponent<BoxCollider>();
        if (col != null)
        {
            col.size = horizontalSize + verticalSize;
        }
    }

    public void anchorUpdate()
    {
        Vector3 anchorSafetyMatrix = new Vector3();
        // This is the offset from the anchor point to the lower-left corner. Example: MiddleCenter
        // with horizontalSize (2,0,0) and verticalSize (0,1,0) gives (-1,-0.5,0), so the corners
        // become (-1,-0.5), (1,-0.5), (-1,0.5) and (1,0.5).
        switch (_anchor)
        {
            case Anchor.LowerLeft:
                anchorSafetyMatrix = Vector3.zero;
                break;
            case Anchor.LowerCenter:
                anchorSafetyMatrix = - horizontalSize / 2;
                break;
            case Anchor.LowerRight:
                anchorSafetyMatrix = - horizontalSize;
                break;
            case Anchor.MiddleLeft:
                anchorSafetyMatrix = - verticalSize / 2;
                break;
            case Anchor.MiddleCenter:
                anchorSafetyMatrix = - horizontalSize / 2 - verticalSize / 2;
                break;
            case Anchor.MiddleRight:
                anchorSafetyMatrix = - horizontalSize - verticalSize / 2;
                break;
            case Anchor.UpperLeft:
                anchorSafetyMatrix = - verticalSize;
                break;
            case Anchor.UpperCenter:
                anchorSafetyMatrix = - horizontalSize / 2 - verticalSize;
                break;
            case Anchor.UpperRight:
                anchorSafetyMatrix = - horizontalSize - verticalSize;
                break;
        }            
            

        // The vertex array is replaced with exactly four entries, placed by the corner indices.
        Vector3[] v = new Vector3[4];
        v[lowerLeftIndex] = anchorSafetyMatrix;
        v[lowerRightIndex] = anchorSafetyMatrix + horizontalSize;
        v[upperLeftIndex] = anchorSafetyMatrix + verticalSize;
        v[upperRightIndex] = anchorSafetyMatrix + horizontalSize + verticalSize;
        mesh.vertices = v;
        // The bounds are twice the diagonal around the origin, which encloses the quad for every
        // anchor because each corner lies within one diagonal of it.
        mesh.bounds = new Bounds(Vector3.zero, (horizontalSize + verticalSize) * 2);

        BoxCollider col = GetComponent<BoxCollider>();
        if (col != null)
        {
            // The centre is the quad's middle relative to the anchor, which equals the offset
            // above plus half the diagonal.
            switch (_anchor)
            {
                case Anchor.LowerLeft:
                    col.center = horizontalSize / 2 + verticalSize / 2;
                    break;
                case Anchor.LowerCenter:
                    col.center = verticalSize / 2;
                    break;
                case Anchor.LowerRight:
                    col.center = - horizontalSize / 2 + verticalSize / 2;
                    break;
                case Anchor.MiddleLeft:
                    col.center = horizontalSize / 2;
                    break;
                case Anchor.MiddleCenter:
                    col.center = new Vector3(0, 0, 0);
                    break;
                case Anchor.MiddleRight:
                    col.center = - horizontalSize / 2;
                    break;
                case Anchor.UpperLeft:
                    col.center = horizontalSize / 2 - verticalSize / 2;
                    break;
                case Anchor.UpperCenter:
                    col.center = - verticalSize / 2;
                    break;
                case Anchor.UpperRight:
                    col.center = - horizontalSize / 2 - verticalSize / 2;
                    break;
            }
        }
    }

    public void UVUpdate()
    {
        Vector2[] uv = new Vector2[4];
        // uvPosition counts from the texture's top-left with y downward, so y is flipped. Example:
        // position (0.25,0) and size (0.25,0.5) give lower-left (0.25,0.5) and upper-right
        // (0.5,1).
        uv[lowerLeftIndex] = new Vector2(_uvPosition.x, 1 - _uvPosition.y - _uvSize.y);
        uv[lowerRightIndex] = new Vector2(_uvPosition.x + _uvSize.x, 1 - _uvPosition.y - _uvSize.y);
        uv[upperLeftIndex] = new Vector2(_uvPosition.x, 1 - _uvPosition.y);
        uv[upperRightIndex] = new Vector2(_uvPosition.x + _uvSize.x, 1 - _uvPosition.y);
        mesh.uv = uv;
    }	
}
