/*
 * Post-processing effect that blits the camera image through a material built from the assigned
 * shader, passing it a gray ramp texture and a saturation value. Start creates the material and
 * flags the ramp for rebuilding. The first OnRenderImage after that checks resources, fills the
 * ramp once through UpdateParameters, and then renders. Saturation eases toward zero on every
 * rendered frame, so the image fades to gray unless something keeps raising it. Missing support or
 * a missing shader disables the component, and OnRenderImage falls back to a plain copy when
 * resources fail.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SimpleColorCorrection : MonoBehaviour
{
    public enum ColorCorrectionMode
    {
        Simple = 0,
        Advanced = 1
    }

    private Material ccMaterial;

    private Texture2D rgbChannelTex;
    private Texture2D rgbDepthChannelTex;

    public Shader simpleColorCorrectionCurvesShader;

	private bool isSupported = true;
	public float saturation = 1;
	/// <summary>
	/// Forces UpdateParameters on the next rendered frame; Start sets it again, so a restart
	/// rebuilds the ramp.
	/// </summary>
	bool updateTexturesOnStartup = true;
	// Use this for initialization
	void Start ()
	{
		ccMaterial = CheckShaderAndCreateMaterial (simpleColorCorrectionCurvesShader, ccMaterial);
		updateTexturesOnStartup = true;
	}

	public void StartUsing ()
	{
		if (!CheckResources ()) {
			enabled = false;
			return;
		} else
			enabled = true;
	}

    /// <summary>
    /// Returns false and disables the component when image effects or render textures are
    /// unavailable. Otherwise it lazily creates both 256x4 linear ARGB32 textures without mip maps,
    /// excludes them from saving and clamps them at the edges.
    /// </summary>
    public bool CheckResources()
    {
        isSupported = true;

        if (!SystemInfo.supportsImageEffects || !SystemInfo.supportsRenderTextures)
            return NotSupported();

        if (!rgbChannelTex)
            rgbChannelTex = new Texture2D(256, 4, TextureFormat.ARGB32, false, true);
        if (!rgbDepthChannelTex)
            rgbDepthChannelTex = new Texture2D(256, 4, TextureFormat.ARGB32, false, true);

        rgbChannelTex.hideFlags = HideFlags.DontSave;
        rgbDepthChannelTex.hideFlags = HideFlags.DontSave;

        rgbChannelTex.wrapMode = TextureWrapMode.Clamp;
        rgbDepthChannelTex.wrapMode = TextureWrapMode.Clamp;

	
        return isSupported;
    }
    
    public void UpdateParameters()
    {
        CheckResources();

        float remapValue = 0.0f;
        Color zeroColor = Color.white;
        float step = 1.0f / 255.0f;
        // Writes an identity ramp into rows 0 to 2 of both textures: column (int)(v*255) gets gray
        // v, so v 0.5 lands in column 127 with value 0.5. Row 3 is left untouched.
        while (remapValue <= 1.0f)
        {
            float rCh = Mathf.Clamp(remapValue, 0.0f, 1.0f);

			zeroColor.r = zeroColor.g = zeroColor.b = rCh; 

			rgbChannelTex.SetPixel((int)(remapValue*255), 0, zeroColor);
			rgbDepthChannelTex.SetPixel((int)(remapValue * 255), 0, zeroColor);

			rgbChannelTex.SetPixel((int)(remapValue*255), 1, zeroColor);
			rgbDepthChannelTex.SetPixel((int)(remapValue * 255), 1, zeroColor);

			rgbChannelTex.SetPixel((int)(remapValue*255), 2, zeroColor);
			rgbDepthChannelTex.SetPixel((int)(remapValue * 255), 2, zeroColor);


            remapValue += step;

        }
        // Apply uploads the SetPixel changes to the GPU; without it the shader would sample stale
        // data.
        rgbChannelTex.Apply();
        rgbDepthChannelTex.Apply();
       
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
		// Frame-rate based decay: at a Time.deltaTime of 0.02, a saturation of 1 becomes 0.9 on
		// the next frame.
		saturation = Mathf.Lerp (saturation, 0, Time.deltaTime * 5);
        if (!CheckResources())
        {
            Graphics.Blit(source, destination);
            return;
        }

       
		if (updateTexturesOnStartup) {
			UpdateParameters ();
			updateTexturesOnStartup = false;
		}

        ccMaterial.SetTexture("_RgbTex", rgbChannelTex);


        ccMaterial.SetFloat("_Saturation", saturation);

        Graphics.Blit(source, destination, ccMaterial);
        
    }

    public Material CheckShaderAndCreateMaterial(Shader s, Material m2Create)
    {
        if (!s)
        {
            Debug.Log("Missing shader in " + this.ToString());
            enabled = false;
            return null;
        }

		// Reuses the existing material when it already wraps this supported shader, so repeated
		// calls don't allocate.
		if (s.isSupported && m2Create && m2Create.shader == s)
			return m2Create;

        if (!s.isSupported)
        {
            NotSupported();
            Debug.Log("The shader " + s.ToString() + " on effect " + this.ToString() + " is not supported on this platform!");
            return null;
        }
        else
        {
            m2Create = new Material(s);
            m2Create.hideFlags = HideFlags.DontSave;
            if (m2Create)
                return m2Create;
            else return null;
        }

    }
    
    
    
    bool NotSupported()
    {
        enabled = false;
        isSupported = false;
        return isSupported;
    }

}
