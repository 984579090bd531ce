using UnityEngine;

/// <summary>
/// The fight screen: the effect container, the player's fighter, the distance travelled, the
/// lose and win popups, the jump and fall effects and the camera shake.
/// </summary>
public class GameScreen : MonoBehaviour
{
    public static GameScreen Instance;
    public Transform EffectTransform;
    public KungfuPlayer_1007 _kungfuPlayer;
    public bool isShowEffect_Effup_Player;
    public GameObject losePopup;
    public GameObject winPopup;
    public GameObject jumpEffectPrefab;
    public GameObject fallDownEffectPrefab;
    public Animator cameraAnimator;
    /// <summary>The distance travelled that the screen shows.</summary>
    public float quangDuongDiChuyen;

    void Awake()
    {
        Instance = this;
    }

    public void UpdateQuangDuongDiChuyen(float _dx)
    {
        quangDuongDiChuyen += Mathf.Abs(_dx);
    }

    public void ShowLosePopup()
    {
        losePopup.SetActive(true);
    }

    public void ShowWinPopup()
    {
        winPopup.SetActive(true);
    }

    public void SetShowJumpEffect()
    {
        AddEffectAtPlayerFeet(jumpEffectPrefab);
    }

    public void SetShowFallDownEffect()
    {
        AddEffectAtPlayerFeet(fallDownEffectPrefab);
    }

    void AddEffectAtPlayerFeet(GameObject _effectPrefab)
    {
        GameObject effect = Instantiate(_effectPrefab, Vector3.zero, Quaternion.identity);
        effect.transform.parent = EffectTransform;
        Vector3 feet = _kungfuPlayer.transform.position;
        feet.y -= _kungfuPlayer.GetComponent<BoxCollider2D>().size.y / 2;
        effect.transform.localPosition = feet;
    }

    public void SetShakeCamera()
    {
        cameraAnimator.SetTrigger("shake");
    }

    public void SetShakeCamera2(string _stringPreset)
    {
        cameraAnimator.SetTrigger(_stringPreset);
    }
}
