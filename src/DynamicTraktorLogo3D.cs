/*
 * Puts the logo of the currently selected tractor brand onto one material slot of a banner mesh.
 * It also sets how often that logo repeats across the banner. Awake applies it once, and Init can
 * be called again to refresh the banner after the brand changes.
 */
using UnityEngine;

public class DynamicTraktorLogo3D : MonoBehaviour
{

    public Texture logoCase;
    public Texture logoClaas;
    public Texture logoFendt;
    public Texture logoJohnDeere;
    public Texture logoLindner;
    public Texture logoMFerguson;
    public Texture logoNewHolland;
    public Texture logoSteyr;
    public Texture logoValtra;
    public Texture logoGoodYear;

    public GameObject bannerModel;
    /// <summary>
    /// Index into the banner's materials array; 1 means the second slot, and it must be below the
    /// material count.
    /// </summary>
    public int textureNumber = 1;
    /// <summary>
    /// Horizontal tiling of the logo; 3 shows it three times across.
    /// </summary>
    public int vectorNumber = 1;

    void Awake ()
	{
        Init();

    }

    public void Init()
    {
        Texture brandTexture;

        // Maps GuiManager.SelectedBrand to its logo field; any brand without a case falls back to
        // the Valtra logo.
        switch (GuiManager.SelectedBrand)
        {
            case SectionPreloader.TraktorBrand.Case:
                brandTexture = logoCase;
                break;

            case SectionPreloader.TraktorBrand.Claas:
                brandTexture = logoClaas;
                break;

            case SectionPreloader.TraktorBrand.Fendt:
                brandTexture = logoFendt;
                break;

            case SectionPreloader.TraktorBrand.JD:
                brandTexture = logoJohnDeere;
                break;

            case SectionPreloader.TraktorBrand.Lindner:
                brandTexture = logoLindner;
                break;

            case SectionPreloader.TraktorBrand.MF:
                brandTexture = logoMFerguson;
                break;

            case SectionPreloader.TraktorBrand.NH:
                brandTexture = logoNewHolland;
                break;

            case SectionPreloader.TraktorBrand.Steyr:
                brandTexture = logoSteyr;
                break;

            case SectionPreloader.TraktorBrand.Valtra:
                brandTexture = logoValtra;
                break;

            default:
                brandTexture = logoValtra;
                break;
        }

        // Reading materials gives this renderer its own material instances, so other banners
        // sharing the material are unaffected.
        bannerModel.renderer.materials[textureNumber].mainTexture = brandTexture;

        bannerModel.GetComponent<MeshRenderer>().materials[textureNumber].mainTexture = brandTexture;
        // Sets the texture scale to (vectorNumber, 1), so the logo repeats horizontally only and
        // is never stretched vertically.
        bannerModel.GetComponent<MeshRenderer>().materials[textureNumber].mainTextureScale = new Vector2(vectorNumber, 1);
    }
}
