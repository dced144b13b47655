// Stand-in for Uni2D (Uni2DSprite): a sprite with the host-set size of its picture, which gives its
// renderer its bounds, a vertex colour kept on the renderer's material, and its frame animation.
using System.Collections.Generic;
using UnityEngine;

public class Uni2DSprite : MonoBehaviour, IMeshSource
{
	/// <summary>Host-set: the picture's width and height in the object's own units, centred on it.</summary>
	public Vector2 size;

	public Uni2DSpriteAnimation spriteAnimation = new Uni2DSpriteAnimation();

	[SerializeField] private Color vertexColor = Color.white;

	/// <summary>The sprite's tint; it is the renderer's material colour, so fades of either show in both.</summary>
	public Color VertexColor
	{
		get { return renderer != null ? renderer.material.color : vertexColor; }
		set
		{
			vertexColor = value;
			if (renderer != null) renderer.material.color = value;
		}
	}

	Bounds IMeshSource.LocalBounds { get { return new Bounds(Vector3.zero, new Vector3(size.x, size.y, 0f)); } }

	void Update()
	{
		spriteAnimation.Advance(Time.deltaTime);
	}

	/// <summary>A copied sprite gets its own animation, with the same clips and frame.</summary>
	internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
	{
		base.CopyFrom(source, map);
		spriteAnimation = ((Uni2DSprite)source).spriteAnimation.Copy();
	}
}
