/*
 * Builds and updates a Vectrosity line with end caps at both ends through a VectrosityMesh on the
 * same GameObject. setPoints stores new points and calls Refresh only when they differ, and
 * Refresh runs Init before pushing the spline to the mesh. Move skips Init and pushes the points
 * straight away. Points are passed end first, and a middle equal to start marks a straight
 * two-point arrow.
 */
using System;
using UnityEngine;
using Vectrosity;

public class EndCap3dArrow : MonoBehaviour
{
	public int segments = 7;
	public float offset = 1.0f;
	public Material lineMaterial;
	public Texture2D frontTex;
	public Texture2D backTex;
	public int width;
	private Vector3[] splinePoints;
	public Vector3 start;
	public Vector3 middle;
	public Vector3 end;
	private string objectName;
	private string defaultMaterialPath = "Temp/Default_Vectrosity_mat";
	public static int totalCount = 0;
	public VectrosityMesh vectrosityMesh;
	public bool createCollider;
	
	private bool alwaysRedraw;
	
	public void Start()
	{
	}

	public void setPoints(Vector3 start, Vector3 end)
	{
		// The new start is also compared with the stored middle, so this only matches when the
		// arrow is already in two-point form.
		if (start == this.start && start == this.middle && end == this.end)
		{
			return;
		}
		this.start = start;
		this.middle = this.start;
		this.end = end;
		Refresh();
	}

	public void setPoints(Vector3 start, Vector3 middle, Vector3 end)
	{
		if (start == this.start && middle == this.middle && end == this.end)
		{
			return;
		}
		this.start = start;
		this.middle = middle;
		this.end = end;
		Refresh();
	}

	/// <summary>
	/// Resets the position to the origin on every call. While alwaysRedraw is false and a mesh
	/// exists, it returns at that point. Otherwise it clears the old line with Destroy(false),
	/// which keeps the GameObject, and prepares a new one. If no material is found after the
	/// Resources fallback, it stops before PrepareEndCap3d.
	/// </summary>
	public void Init(string _name = null, string _layerName = null)
	{
		//cleaning
		transform.position = Vector3.zero;

		//if not redraw
		if(!alwaysRedraw && vectrosityMesh != null)
			return;

		//destroy
		Destroy(false);
		
		//init
		objectName = "EndCap3dArrow_" + totalCount;
		// The static counter gives each build its own name, e.g. EndCap3dArrow_0 and then
		// EndCap3dArrow_1; Destroy removes the end cap by this same name.
		totalCount++;
		if (this.middle == this.start)
		{
			splinePoints = new Vector3[]
			{
				end,
				start
			};
		}
		else
		{
			splinePoints = new Vector3[]
			{
				end,
				middle,
				start
			};
		}
		vectrosityMesh = gameObject.GetComponent<VectrosityMesh>();
		if (vectrosityMesh == null)
		{
			vectrosityMesh = gameObject.AddComponent<VectrosityMesh>();
		}
		if (_name != null)
		{
			vectrosityMesh.setName(_name);
		}
		if (lineMaterial == null)
		{
			lineMaterial = Resources.Load(defaultMaterialPath) as Material;
		}
		if (lineMaterial == null)
		{
			return;
		}
		vectrosityMesh.setMaterial(lineMaterial);
		if (width == 0)
		{
			// A zero width takes the preference value and keeps it, so later refreshes use the
			// same width.
			width = Preferences.moveArrowWidth;
		}
		vectrosityMesh.setEndCap3dWidth(width);
		if (_layerName != null)
		{
			vectrosityMesh.setLayer(_layerName);
		}
		vectrosityMesh.PrepareEndCap3d(
			objectName,
			splinePoints,
			EndCap.Both,
			lineMaterial,
			offset,
			frontTex,
			backTex,
			new Vector3[segments],
			width,
			LineType.Continuous,
			Joins.Weld,
			gameObject
		);
	}

	public void Refresh()
	{
		Init();
		if (middle == start)
		{
			splinePoints = new Vector3[]
			{
				end,
				start
			};
		}
		else
		{
			splinePoints = new Vector3[]
			{
				end,
				middle,
				start
			};
		}
		
		vectrosityMesh.RefreshEndCap3d(splinePoints, createCollider, width);
	}
	/// <summary>
	/// Does nothing until a line exists; with destroySelf false only the line and its end cap are
	/// removed.
	/// </summary>
	public void Destroy(bool destroySelf = true)
	{
		if (this.vectrosityMesh != null && this.vectrosityMesh.line != null)
		{
			VectorLine.RemoveEndCap(this.objectName);
			VectorLine.Destroy(ref this.vectrosityMesh.line);
			if (destroySelf)
			{
				UnityEngine.Object.Destroy(gameObject);
			}
		}
	}

	/// <summary>
	/// Uses vectrosityMesh without a null check, so Init must have run first.
	/// </summary>
	public void Move(Vector3 _start, Vector3 _end)
	{
		start = _start;
		end = _end;
		Vector3[] v = new Vector3[] { end, start };
		if (splinePoints != v)
		{
			splinePoints = v;
			vectrosityMesh.RefreshEndCap3d(splinePoints, createCollider, width);
		}
	}
	public void Move(Vector3 _start, Vector3 _middle, Vector3 _end)
	{
		start = _start;
		middle = _middle;
		end = _end;
		Vector3[] v = new Vector3[] { end, middle, start };
		if (splinePoints != v)
		{
			splinePoints = v;
			vectrosityMesh.RefreshEndCap3d(splinePoints, createCollider, width);
		}
	}
}
