/*
 * Draws a region's border as a continuous Vectrosity line on the region's game object. The
 * constructor reuses or adds the VectrosityMesh component, sets name, layer, material and default
 * width, then builds the line from the outline vertices; setColor and setWidth restyle it later.
 */
using UnityEngine;
using Vectrosity;

public class RegionFrontierView
{
    public VectrosityMesh vectrosityMesh;
    public GameObject parent;

    public RegionFrontierView(GameObject _parent, Vector3[] vertices, string _name)
    {
        parent = _parent;
        vectrosityMesh = parent.GetComponent<VectrosityMesh>();
        if (vectrosityMesh == null)
        {   
            vectrosityMesh = parent.AddComponent<VectrosityMesh>();
        }

        vectrosityMesh.lineType = LineType.Continuous;
        vectrosityMesh.setName(_name);
        vectrosityMesh.setLayer("Game");
        vectrosityMesh.setMaterial("Prefabs/Map/RegionView_GroundFrontier_mat");
        setWidth(Preferences.groundRegionDefaultFrontierSize);
        // Sets z to 0 in the caller's array itself, so the array given by
        // GroundRegionView.createMesh is changed too.
        for (int i = 0; i < vertices.Length; i++)
        {
            vertices[i] = new Vector3(vertices[i].x, vertices[i].y, 0.0f);
        }

        vectrosityMesh.PrepareLines(vertices);
        // Places the line at the parent's x and y, with z at -5.
        vectrosityMesh.Move(new Vector3(parent.transform.position.x, parent.transform.position.y, -5.0f));
    }

    public virtual void setColor(Color col1, Color col2 = new Color())
    {
        if (vectrosityMesh == null)
        {
            return;
        }
        // Only col1 is used; it is clamped and written to the material's "_Color" property.
        vectrosityMesh.lineMaterial.SetColor ("_Color", ConvertUtil.clampedColor(col1));
    }


    public virtual void setWidth(int width)
    {
        if (vectrosityMesh == null)
        {
            return;
        }
        vectrosityMesh.setWidth(width);
    }
}
