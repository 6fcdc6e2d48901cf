/*
 * Turns pointer presses on its UI rectangle into attacks: a press fires a bullet at the press
 * position when there is ammo and punches otherwise. With tap-and-hold enabled, holding past
 * rapidFireDelay keeps firing at the pointer. Update also fades a flash overlay on this object's
 * Image along screenFlashCurve, timed from the last successful shot. AreAttacksDisabled blocks
 * press attacks and makes Update skip hold firing and the flash.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ExtensionMethods;


public class TouchFiringManager : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public static TouchFiringManager Instance { get; protected set; }

    public bool isFiring { get; protected set; }
    public bool AreAttacksDisabled;

    public AnimationCurve screenFlashCurve;

    /// <summary>
    /// Set on every press, even when attacks are disabled, so TimeLastTouch and TimeSinceTouch
    /// count every touch.
    /// </summary>
    private double timeLastTouchStarted = 0;
    private double timeFireTourchStarted =0;
    private double timeLastFireAttempted = 0;
    private double timeLastFired = 0;

    /// <summary>
    /// Hold firing tries again only once more than timeBetweenFiring has passed since the last
    /// attempt, and starts only after the press has been held for rapidFireDelay.
    /// </summary>
    public double timeBetweenFiring = .1;
    public double rapidFireDelay = .2;

    private RectTransform rectT;
    private float screenFlashCurveLen;
    private Image screenFlashImage;
    private Color screenFlashImageColor;

    private bool holdFiringEnabled;

    private void Awake()
    {
        Instance = this;
        screenFlashCurveLen = screenFlashCurve.TimeAtLastFrame();
        screenFlashImage = GetComponent<Image>();
        // The color is cached once so Update changes only its alpha.
        screenFlashImageColor = screenFlashImage.color;
        rectT = GetComponent<RectTransform>();
    }

    void Start()
    {
        holdFiringEnabled = GameConstants.Instance.GetBool("tapAndHoldFiringEnabled");
    }

    public void OnPointerDown(PointerEventData ped)
    {
        timeLastTouchStarted = TimeHelper.Now;

        if (AreAttacksDisabled)
            return;
        Vector2 result;
        // A press that cannot be mapped into this rectangle neither fires nor starts a hold.
        bool hasConvertedPoint = RectTransformUtility.ScreenPointToLocalPointInRectangle(rectT, ped.position, ped.pressEventCamera, out result);
        if (!hasConvertedPoint)
            return;

        // Marks the start of a hold; OnPointerUp sets it to -1, so the greater-than-zero check in
        // Update stops hold firing after release.
        timeFireTourchStarted = timeLastTouchStarted;

        bool hasAmmo = Core.Model.GameDataQuery.HasAmmo;
        if (hasAmmo) {
            // The ammo check applies only here; hold firing in Update always takes the bullet
            // path.
            fireBulletFromScreenPos(ped.pressPosition);
        } else {
            punchFromScreenPos(ped.pressPosition);
        }
    }

    public void OnPointerUp(PointerEventData ped)
    {
        timeFireTourchStarted = -1;
    }

    public double TimeLastTouch{ get{ return timeLastTouchStarted; } }
    public double TimeSinceTouch{ get{ return TimeHelper.Now - timeLastTouchStarted; } }
    public double TimeLastFired{ get{ return timeLastFired; } }
    public double TimeSinceLastFired{ get{ return TimeHelper.Now - timeLastFired; } }

    private void Update()
    {
        if (AreAttacksDisabled)
            return;

        double currentTime = TimeHelper.Now;
        // Measured from the last successful fire, and it drives the flash below.
        double timeSinceLastTouchAttempt = currentTime - timeLastFired;

        if (holdFiringEnabled)
        {
            double timeSinceLastAttemptedFire = currentTime - timeLastFireAttempted;
            double timeWhileFiring = currentTime - timeFireTourchStarted;

            // On touch devices exactly one touch counts as holding; otherwise the left mouse
            // button must be down.
            bool isTouching = Input.touchSupported ? (Input.touchCount == 1) : Input.GetMouseButton(0);

            // Example: a press at 10.0 with rapidFireDelay 0.2 starts hold firing at 10.2, after
            // which a shot is tried once more than 0.1 has passed since the previous try.
            isFiring = isTouching && timeFireTourchStarted > 0 && (timeWhileFiring >= rapidFireDelay);
            if (isFiring && timeSinceLastAttemptedFire > timeBetweenFiring)
            {
                fireBulletFromScreenPos(Input.mousePosition);
            }
        }
        else
        {
            isFiring = false;
        }

	    // Example: with a curve 0.3 long, 0.1 after a shot the alpha is the curve's value at 0.1,
	    // and past 0.3 it is 0.
	    if (timeSinceLastTouchAttempt <= screenFlashCurveLen)
	    {
	        screenFlashImageColor.a = screenFlashCurve.Evaluate((float)timeSinceLastTouchAttempt);
	    }
        else
        {
	        screenFlashImageColor.a = 0;
        }
	    screenFlashImage.color = screenFlashImageColor;
    }

    public void fireBulletFromScreenPos(Vector2 screenPos)
    {
        timeLastFireAttempted = TimeHelper.Now;
        // timeLastFired moves only when the boss manager returns a bullet, so a failed shot
        // neither restarts the flash nor resets TimeSinceLastFired.
        Bullet fired = BossManager.Instance.FireBulletFrom(TaggedObjects.UICamera.ScreenToWorldPoint(screenPos), false);
        if (fired != null)
            timeLastFired = timeLastFireAttempted;
    }
	
	public void punchFromScreenPos(Vector2 screenPos)
	{
		BossManager.Instance.PunchFromPosition(TaggedObjects.UICamera.ScreenToWorldPoint(screenPos));
		AudioHelper.Play("punch_sound");
	}
}
