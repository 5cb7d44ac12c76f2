using UnityEngine;

/// <summary>
/// change the color property of the renderer
/// </summary>
public class RenderColor : MonoBehaviour
{
    private Renderer _renderer;

    /// <summary>
    /// change the color of the material of the renderer
    /// </summary>
    public bool useSharedMaterial = true;

    /// <summary>
    /// The getter reads _renderer without a null check, so it needs Awake to have run. Reading
    /// .material makes a per-renderer copy.
    /// </summary>
    public Color color
    {
        get
        {
            if (this.useSharedMaterial)
            {
                return this._renderer.sharedMaterial.color;
            }

            return this._renderer.material.color;
        }
        set
        {
            if (this._renderer == null)
            {
                return;
            }

            // A shared color change reaches every renderer using that material. With no shared
            // material, the instance material is used.
            if (this.useSharedMaterial && this._renderer.sharedMaterial != null)
            {
                this._renderer.sharedMaterial.color = value;
            }
            else
            {
                this._renderer.material.color = value;
            }
        }
    }

    void Awake()
    {
        this._renderer = this.GetComponent<Renderer>();
    }
}
