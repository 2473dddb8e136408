/*
 * Stores an opacity value in a mesh's uv1 channel by setting every entry to one coordinate, picked
 * from a 16 by 16 grid of cells by the alpha byte.
 */
using UnityEngine;

public class SurfaceAlpha : MonoBehaviour
{
    MeshFilter myMeshFilter;
    bool alphaChanged = true;

    [SerializeField]
    float _alpha = 1f;

    Mesh mesh
    {
        get
        {
            if (Application.isPlaying)
            {
                if (myMeshFilter != null)
                    return myMeshFilter.mesh;
                else
                    return GetComponent<MeshFilter>().mesh;
            }
            else
                return GetComponent<MeshFilter>().sharedMesh;
        }
    }


    public float alpha
    {
        set
        {
            // The value is clamped to 0..1, and when no mesh exists yet Update applies it later.
            if (value < 0)
                value = 0;
            if (value > 1)
                value = 1;
            
            _alpha = value;
            if (mesh == null)
            {
                alphaChanged = true;
                return;
            }

            AlphaUpdate();
        }
        get
        {
            return _alpha;
        }
    }



    void Awake()
    {
        myMeshFilter = GetComponent<MeshFilter>();
    }

    void Update()
    {
        if (mesh == null)
            return;

        if (alphaChanged)
        {
            AlphaUpdate();
            alphaChanged = false;
        }
    }

    public void AlphaUpdate()
    {
        int iAlpha = (int)(255 * _alpha);

        Vector2 tSoutoHojo;
        // The low and high four bits choose column and row, and subtracting half a cell hits the
        // cell centre. Example: alpha 1 gives 255, so both are 0.03125, while alpha 0 gives
        // 0.96875.
        tSoutoHojo.x = (16 - iAlpha % 16) / 16f - 0.03125f;
        tSoutoHojo.y = (16 - iAlpha / 16) / 16f - 0.03125f;

        Vector2[] uv = new Vector2[mesh.uv1.Length];
        for (int j = 0; j < uv.Length; j++)
            uv[j] = tSoutoHojo;
        mesh.uv1 = uv;
    }


}
