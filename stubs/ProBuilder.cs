// Small working replacement of ProBuilder: a generated cube whose vertex colours go into its mesh on Refresh.
using System.Linq;
using UnityEngine;

namespace ProBuilder2.Common;

public enum RefreshMask { All }

public class pb_IntArray { public int[] array; }

public class pb_Object : Component
{
    Color[] vertexColors;
    public pb_IntArray[] sharedIndices;
    public Color[] meshColors;
    public Color[] colors => (Color[])vertexColors.Clone();
    public void SetColors(Color[] newColors) => vertexColors = (Color[])newColors.Clone();
    public void Refresh(RefreshMask mask) => meshColors = colors;
}

public static class pb_ShapeGenerator
{
    // Corner c has bits x, y, z; face f holds the four corners whose bit f / 2 is f % 2.
    public static pb_Object CubeGenerator(Vector3 size)
    {
        int[] corners = Enumerable.Range(0, 6).SelectMany(face => Enumerable.Range(0, 8).Where(c => (c >> face / 2 & 1) == face % 2)).ToArray();
        pb_Object pb = new GameObject("Cube").AddComponent<pb_Object>();
        pb.SetColors(new Color[corners.Length]);
        pb.sharedIndices = Enumerable.Range(0, 8).Select(c => new pb_IntArray { array = Enumerable.Range(0, corners.Length).Where(i => corners[i] == c).ToArray() }).ToArray();
        return pb;
    }
}
