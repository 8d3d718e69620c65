/*
 * Recolors a UI graphic's vertices with a vertical gradient from bottomColor at its lowest point
 * to topColor at its highest.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect
{
	[SerializeField]
	private Color32 topColor = Color.white;
	[SerializeField]
	private Color32 bottomColor = Color.black;

	public override void ModifyMesh(VertexHelper helper)
	{
		if (!this.IsActive() || helper.currentVertCount == 0)
		{
			return;
		}

		List<UIVertex> vertexList = new List<UIVertex>();
		helper.GetUIVertexStream(vertexList);

		var bottomY = vertexList[0].position.y;
		var topY = vertexList[0].position.y;

		// One pass finds the lowest and highest y, which set the gradient's range.
		for (int i = 1; i < vertexList.Count; i++)
		{
			float y = vertexList[i].position.y;
			if (y > topY)
			{
				topY = y;
			}
			else if (y < bottomY)
			{
				bottomY = y;
			}
		}

		float uiElementHeight = topY - bottomY;

		UIVertex vertex = new UIVertex();
		for (int i = 0, count = helper.currentVertCount; i < count; i++)
		{
			helper.PopulateUIVertex(ref vertex, i);
			// Example: with bottomY 0 and topY 100, a vertex at y 25 gets a color one quarter of
			// the way from bottomColor to topColor.
			vertex.color = Color32.Lerp(bottomColor, topColor, (vertex.position.y - bottomY) / uiElementHeight);
			helper.SetUIVertex(vertex, i);
		}
	}
}
