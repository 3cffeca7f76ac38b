/*
 * Tints UI vertices with a vertical gradient: one pass finds the lowest and highest y, and a
 * second lerps each vertex colour from bottomColor to topColor by its relative height.
 */
using UnityEngine;
using System.Collections.Generic;
 
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseVertexEffect
{
	[SerializeField]
	private Color32 topColor = Color.white;
	[SerializeField]
	private Color32 bottomColor = Color.black;
	 
	public override void ModifyVertices (List<UIVertex> vertexList)
	{
		if(!IsActive())
		{
			return;
		}
		 int count = vertexList.Count;
		if(count == 0)
		{
			return;
		}
		 float bottomY,topY;
		 int i;
		bottomY = vertexList[0].position.y;
        topY = vertexList[0].position.y;
         
        for(i = 1; i<count; i++)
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
 
        var uiElementHeight = topY - bottomY;

        for (i = 0;i<count;i++)
        {
        	UIVertex uiVertex = vertexList[i];
            // With bottomY 0 and topY 40, a vertex at y 10 gets t = 0.25, a quarter of the way
            // toward topColor.
            uiVertex.color = Color32.Lerp(bottomColor,topColor,(uiVertex.position.y - bottomY)/uiElementHeight);
            // UIVertex is a struct, so the edited copy must be written back into the list.
            vertexList[i] = uiVertex;
        }
		 
		 
	}
	 
}
