/*
 * Abstract base for item logo animations built from labels that share one logo material. Awake
 * creates the progress timer and calls the subclass's Initialize. Subclasses must call
 * RegisterLogo before AddLogoLabel, since each label takes titleMaterial and logoSize from it.
 * RegisterBack must be called before LogoAnimation runs, since that reads bgLabel and bgAlpha.
 * Start snapshots each label's position, scale and angles into parallel progress lists. It then
 * runs the subclass's MainRoutine, plays 30 frames of afterimages and clears isRunning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class ItemLogoAnimation : MonoBehaviour
{
    void Awake()
    {
        logoProgress = new Time2Progress(0);
        Initialize();
    }

    protected abstract void Initialize();

    protected void RegisterLogo(string texturePath, float sizeX, float sizeY)
    {
        //Materialの作成
        titleMaterial = ResourceManager.Instantiate<Material>("SurfaceTransparentMaterial");
        // All labels later added by AddLogoLabel share this one material and its texture.
        titleMaterial.mainTexture = ResourceManager.Load<Texture>(texturePath);
        logoSize.x = sizeX;
        logoSize.y = sizeY;
    }

    protected void RegisterBack(string texturePath, float sizeX, float sizeY)
    {
        //Materialの作成
        bgMaterial = ResourceManager.Instantiate<Material>("SurfaceTransparentMaterial");

        //テクスチャの設定
        bgMaterial.mainTexture = ResourceManager.Load<Texture>(texturePath);

        //ラベルの設定
        GUILabelScript newLabel = GUILabelScript.Create();
        newLabel.material = bgMaterial;
        bgLabel = newLabel.gameObject.AddComponent<ItemLogoLabel>();
        bgLabel.name = "Logo BG";
        bgLabel.transform.parent = transform;
        bgLabel.size = new Vector2(sizeX, sizeY);
        bgLabel.alpha = 0;
        // The background sits at the default logo height with z = 50 and starts invisible.
        bgLabel.position = new Vector3(0, itemLogoDefaultY, 50);

        //進行情報の作成
        bgAlpha = new Progress2Value<float>(0);
    }

    protected ItemLogoLabel AddLogoLabel()
    {
        GUILabelScript newLabel = GUILabelScript.Create();
        newLabel.renderer.material = titleMaterial;
        ItemLogoLabel newItemLogoLabel = newLabel.gameObject.AddComponent<ItemLogoLabel>();
        // The name uses the count before adding, so the first label is "Logo 0".
        newItemLogoLabel.name = string.Format("Logo {0}", logoLabels.Count);
        logoLabels.Add(newItemLogoLabel);
        newItemLogoLabel.transform.parent = transform;
        newItemLogoLabel.size = logoSize;
        newItemLogoLabel.alpha = 0;
        return newItemLogoLabel;
    }

    protected ItemLogoLabel AddLogoLabel(Vector3 defaultPosition)
    {
        ItemLogoLabel newLabel = AddLogoLabel();
        newLabel.position = defaultPosition;
        return newLabel;
    }

    protected abstract IEnumerator MainRoutine();

    private IEnumerator Start()
    {
        _isRunning = true;

        // Index i of logoMoves, logoScales, logoRotates and logoAlphas matches logoLabels[i]. All
        // labels must therefore exist before this loop, or LogoAnimation indexes past these lists.
        foreach (ItemLogoLabel nowLabel in logoLabels)
        {
            logoMoves.Add(new Progress2Value<Vector3>(nowLabel.position));
            logoScales.Add(new Progress2Value<Vector3>(nowLabel.scale));
            logoRotates.Add(new Progress2Value<Vector3>(nowLabel.angles));
            logoAlphas.Add(new Progress2Value<float>(0));
        }

        yield return 0;

        // Waits until the subclass's routine has fully finished.
        yield return StartCoroutine(MainRoutine());

        // Runs 30 frames, but afterimages update only on even frame numbers, so about 15 updates
        // happen.
        for (int i = 0; i < 30; ++i)
        {
            for (int j = 0; j < logoLabels.Count; ++j)
            {
                if (Time.frameCount % 2 == 0)
                {
                    logoLabels[j].AfterImageUpdate();
                }
            }
            yield return new WaitForEndOfFrame();
        }

        _isRunning = false;
    }

    protected IEnumerator LogoAnimation(float time)
    {
        //進行情報の設定
        logoProgress.StartTime(time);

        do
        {
            // The yield comes first, so values are first applied one frame after StartTime.
            yield return 0;
            for (int i = 0; i < logoLabels.Count; ++i)
            {
                if (Time.frameCount % 2 == 0)
                {
                    logoLabels[i].AfterImageUpdate();
                }

                logoLabels[i].position = logoMoves[i].GetNowValue(logoProgress.progress);
                logoLabels[i].scale = logoScales[i].GetNowValue(logoProgress.progress);
                logoLabels[i].angles = logoRotates[i].GetNowValue(logoProgress.progress);
                logoLabels[i].alpha = logoAlphas[i].GetNowValue(logoProgress.progress);
            }
            // Requires RegisterBack, since bgLabel and bgAlpha are otherwise unset.
            bgLabel.alpha = bgAlpha.GetNowValue(logoProgress.progress);
        } while (logoProgress.isRunning);
    }

    public bool isRunning
    {
        get { return _isRunning; }
    }

    protected Time2Progress logoProgress;
    /// <summary>
    /// Starts true so that code polling isRunning right after instantiating sees the animation
    /// running before Start has executed.
    /// </summary>
    private bool _isRunning = true;

    protected ItemLogoLabel bgLabel;
    protected Progress2Value<float> bgAlpha;

    protected List<ItemLogoLabel> logoLabels = new List<ItemLogoLabel>();
    protected List<Progress2Value<Vector3>> logoMoves = new List<Progress2Value<Vector3>>();
    protected List<Progress2Value<Vector3>> logoScales = new List<Progress2Value<Vector3>>();
    protected List<Progress2Value<Vector3>> logoRotates = new List<Progress2Value<Vector3>>();
    protected List<Progress2Value<float>> logoAlphas = new List<Progress2Value<float>>();

    private Material titleMaterial = null;
    private Material bgMaterial = null;
    private string logoTexturePath;
    private Vector2 logoSize;

    /// <summary>
    /// Default Y for the background. Subclasses can change it before RegisterBack reads it.
    /// </summary>
    protected float itemLogoDefaultY = 200;
}
