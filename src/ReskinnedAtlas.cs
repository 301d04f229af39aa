using UnityEngine;

// Reskins an atlas by rendering it with a different shader. Useful for building a grayed up version of your atlas.
public class ReskinnedAtlas : MonoBehaviour
{
	public UIAtlas sourceAtlas;
	public Shader shader;

	UIAtlas _atlas;
	Material _mat;

	public bool buildOnAwake = true;

	public UIAtlas atlas {
		get {
			return _atlas;
		}
	}

	public Material material {
		get {
			return _mat;
		}
	}

	public void Build ()
	{
		if (sourceAtlas == null || shader == null) {
			Debug.LogError ("ReskinnedAtlas.Build failed. sourceAtlas and shader must not be null.");
			return;
		}
		// Build may be called again; the previous copy and material are destroyed first.
		Clean ();
		// The atlas is cloned, so the source atlas keeps its own material.
		_atlas = (UIAtlas)Instantiate (sourceAtlas);
		_mat = new Material (shader);
		_mat.mainTexture = sourceAtlas.texture;
		_atlas.spriteMaterial = _mat;
	}

	public void Clean ()
	{
		// The material and the clone are objects this component made, so it destroys them itself.
		if (_mat) {
			Destroy (_mat);
		}
		if (_atlas) {
			Destroy (_atlas.gameObject);
		}
	}

	void Awake ()
	{
		// When both references are set here, the reskinned atlas exists before other scripts'
		// Start reads it.
		if (buildOnAwake && sourceAtlas && shader) {
			Build ();
		}
	}

	void OnDestroy ()
	{
		Clean ();
	}
}
