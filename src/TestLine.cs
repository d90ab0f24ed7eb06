/*
 * Draws a debug line strip over the view, from a start point set by right-click to the mouse and
 * then to the bottom-left corner, using a material built in code.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestLine : MonoBehaviour
{
    private Vector3 startVertex;
    private Vector3 mousePos;
    public Material lineMaterial;
    public Material lineMat;

    // Start is called before the first frame update
    void Start()
    {
        startVertex = Vector3.zero;
        CreateLineMaterial();
    }
    
    // Update is called once per frame
    void Update()
    {
        mousePos = Input.mousePosition;

        if (Input.GetMouseButtonDown(1))
        {
            // Stored as a fraction of the screen to match the 0..1 space set by GL.LoadOrtho.
            startVertex = new Vector3(mousePos.x / Screen.width, mousePos.y / Screen.height, 0);
            print(startVertex);
        }
    }

    void CreateLineMaterial()
    {
        // HideAndDontSave keeps this runtime material out of the hierarchy and out of saved
        // scenes.
        var shader = Shader.Find("Hidden/Internal-Colored");
        lineMaterial = new Material(shader);
        lineMaterial.hideFlags = HideFlags.HideAndDontSave;
        // Turn on alpha blending
        lineMaterial.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
        lineMaterial.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
        // Turn backface culling off
        lineMaterial.SetInt("_Cull", (int)UnityEngine.Rendering.CullMode.Off);
        // Turn off depth writes
        lineMaterial.SetInt("_ZWrite", 0);
    }

    void OnPostRender()
    {
        if (!lineMaterial)
        {
            print("no mat");
            return;
        }
        lineMaterial.SetPass(0);
        GL.PushMatrix();
        GL.LoadOrtho(); // Maps to viewport
        GL.Begin(GL.LINE_STRIP);
        // The colour set before each vertex is interpolated along the strip, so the first segment
        // fades from red to green.
        GL.Color(Color.red);
        GL.Vertex(startVertex);
        GL.Color(Color.green);
        GL.Vertex(new Vector3(mousePos.x / Screen.width, mousePos.y / Screen.height, 0));

        GL.Vertex(new Vector3(0, 0, 0));
        GL.End();
        GL.PopMatrix();
    }
}
