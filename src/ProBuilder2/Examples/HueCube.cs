/*
 * Builds a ProBuilder cube and gives each shared vertex group its own fully saturated hue, spaced
 * evenly around the color wheel. It then writes the colors into the mesh and refreshes it.
 */
using UnityEngine;
using ProBuilder2.Common;

namespace ProBuilder2.Examples
{
	/**
	 * Generates some rainbow colors for a cube.
	 */
	public class HueCube : MonoBehaviour
	{
		pb_Object pb;

		void Start()
		{
			pb = pb_ShapeGenerator.CubeGenerator(Vector3.one);

			int dc = pb.sharedIndices.Length;
			Color[] c = new Color[dc];

			for(int i = 0; i < dc; i++)
				c[i] = HSVtoRGB( (float)i/dc * 360f, 1f, 1f );

			Color[] cols = pb.colors;

			// All indices in a shared group get the same color, so coincident vertices across
			// faces match.
			for(int i = 0; i < pb.sharedIndices.Length; i++)
				foreach(int j in pb.sharedIndices[i].array)
					cols[j] = c[i];

			pb.SetColors(cols);
			pb.Refresh(RefreshMask.All);
		}

		static Color HSVtoRGB(float h, float s, float v)
		{
			if(s == 0)
				return new Color(v,v,v,1f);

			h /= 60;

			float r;
			float g;
			float b;

			// The sector comes from h / 60. For h = 90, h becomes 1.5, so i = 1 and f = 0.5, which
			// gives (0.5, 1, 0). Hues below 360 give sectors 0 to 5, and default handles sector 5.
			int i = (int)Mathf.Floor(h);

			float f = h - i;
			float p = v * (1 - s);
			float q = v * (1 - (s*f));
			float t = v * (1 - (s*(1-f)));

			switch(i)
			{
				case 0:
				r = v;
				g = t;
				b = p;
				break;

				case 1:
				r = q;
				g = v;
				b = p;
				break;

				case 2:
				r = p;
				g = v;
				b = t;
				break;

				case 3:
				r = p;
				g = q;
				b = v;
				break;

				case 4:
				r = t;
				g = p;
				b = v;
				break;

				default:
				r = v;
				g = p;
				b = q;
				break;
			}
			
			return new Color(r, g, b, 1f);
		}
	}
}
