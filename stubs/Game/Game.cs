// Stand-in for the URP game's own classes the plug-in reads: GameManager (pipeline assets for each shadow quality, the
// HBAO settings asset, the sun), HUD (the interface elements) and AwarenessIndicator. Plain state.
using Il2CppInterop.Runtime.InteropTypes.Arrays;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public RenderPipelineAsset shadowQualityHighRPA, shadowQualityMediumRPA, shadowQualityLowRPA, shadowQualityOffRPA;
    public HBAORendererSettings HBAOSettingsAsset;
    public Light sunLight;
}

public class HUD : MonoBehaviour
{
    public GameObject onFootHUD, vehicleHUD, compassObject, healthObject, portraitObject, squadMemberInfoObject, squadWheelObject,
        objectiveMarkersHolderObject, enemyIndicatorHolderObject, scopeOverlayObject, inventoryObject;
    public Image crosshairsImage, crosshairsUseImage, reloadProgressImage, grenadesImage, formationDiamondImage, formationLineImage,
        scopeLeftPillarBoxImage, scopeRightPillarBoxImage;
    public TextMeshProUGUI healthText, ammoText, grenadesText, objectivesHeaderText, lootableNameText, fpsText;
    public Il2CppReferenceArray<TextMeshProUGUI> objectivesText, objectivesPrefixText;
    public Il2CppSystem.Collections.Generic.List<Image> damageArrows = new();
    public CanvasGroup messageCanvasGroup, tutorialCanvasGroup, vehicleControlsCanvasGroup, mg42ControlsCanvasGroup;
}

public class AwarenessIndicator : MonoBehaviour
{
    public Image arrowImage;
}
