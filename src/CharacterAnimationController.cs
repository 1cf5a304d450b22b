/*
 * Drives one character's battle animations and effects. It sets Animator parameters, moves the
 * character between AnchorManager positions, throws the right-hand weapon at the enemy, spawns and
 * launches the shadow projectile, and places the backstab smoke. animator and puppetController are
 * only fetched in Start, so every method that uses them needs Start to have run first. Movement
 * goes through the runTo coroutine, which the runTo wrappers either start and forget or yield on.
 * Both throw routines take the right hand's HandHeldInScene, unparent it and pass its Rigidbody2D
 * to throwWeaponAtEnemy. The fracture throw then waits on collision and catch flags before
 * returning the weapon to the hand.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Animator))]
public class CharacterAnimationController : MonoBehaviour
{
    public BattleController battleController;
    public SmokePoofEffectGroup smokePoofEnemy;
    public UITweener biteDarkenTween;
    public SpriteRenderer biteDarkenSpriteRenderer;
    public UI2DSprite biteBloodFXSpriteRenderer;
    public UITweener biteBloodFXTween;
    public HandHeldGUIElements leftHandCharacterActions;
    public HandHeldGUIElements rightHandCharacterActions;

    public float runToEnemySpeed;

    [HideInInspector]
    public Animator animator;
    [HideInInspector]
    public Puppet2D_GlobalControl puppetController;
    public Transform playerTransform;

    public CharacterHand[] characterHands;

    /// <summary>
    /// Set by drawBackWeaponFracture. throwWeaponFractureRoutine waits for it after the weapon
    /// hits, then sets it back to false so the next throw waits again.
    /// </summary>
    bool tryingToCatchWeaponAfterFracture = false;
    bool _showWeapons = false;

    /// <summary>
    /// Flight time in seconds handed to H.calculateBestThrowSpeed for every weapon throw.
    /// </summary>
    public float weaponThrowAirTime = 0.3F;

    //Shadow Magic
    public ParticleSystem shadowEnchant;

    public ParticleSystem shadowCleave;

    public GameObject shadowProjectilePrefab;
    /// <summary>
    /// Only the latest projectile from createShadowProjectile is kept. scaleShadowProjectile and
    /// shootShadowProjectile both act on this reference, so a second create before shooting
    /// redirects them to the new one.
    /// </summary>
    public GameObject shadowProjectileInstance;
    public float projectileSpeed = 10f;

    //Backstab
    public ParticleSystem backstabSmokeEffectFree1;

    public ParticleSystem backstabSmokeEffectFree2;
    public Transform backstabSmokeEffectTransform1;
    public Transform backstabSmokeEffectTransform2;
    public BackstabHitsFX backstabHitsFX;

    /// <summary>
    /// Health is written before GetHit fires, so the Animator's transitions can use the new value.
    /// </summary>
    public void gotHit(PlayerData playerData)
    {
        animator.SetInteger("Health", playerData.Health);
        animator.SetTrigger("GetHit");
    }

    /// <summary>
    /// Waits out what is left of the current layer-0 state: its length times the fraction not yet
    /// played. A 2 s state at normalizedTime 0.25 waits 2 × 0.75 = 1.5 s.
    /// </summary>
    public IEnumerator waitForCurrentAnimationToFinish()
    {
        AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
        float waitTime = info.length * (1 - animator.GetCurrentAnimatorStateInfo(0).normalizedTime);

        H.print("Wait for animation to end, " + waitTime + " more seconds.");

        yield return new WaitForSeconds(waitTime);
    }

    public void dodge()
    {
        animator.SetTrigger("Dodge");
    }

    public void block()
    {
        animator.SetTrigger("ShieldBlockL");
    }

	/// <summary>
	/// Assigning this property applies the new value to every hand at once through
	/// showOrHideWeapons.
	/// </summary>
	public bool ShowWeapons
	{
		get
		{
			return _showWeapons;
		}
		set
		{
			_showWeapons = value;
			showOrHideWeapons ();
		}
	}

	public void showOrHideWeapons()
    {
		// A hand with no instantiated handheld is left alone by showWeapon.
		foreach (var hand in characterHands)
        {
			H.print ("Setting " + hand.name + " to " + ShowWeapons);
			hand.showWeapon (ShowWeapons);
        }
    }

	public void playSharpenWeaponSound(){
		DarkTonic.MasterAudio.MasterAudio.PlaySound ("sword-unsheathe4");	
	}

	public void hideWeapons()
    {
		H.print ("hideWeapons");
		ShowWeapons = false;
    }

	public void showWeapons()
    {
		H.print ("showWeapons");
		ShowWeapons = true;
    }

	/// <summary>
	/// Sheathing and unsheathing fire the same trigger. The WeaponsEquipped bool set just before it
	/// is what tells the Animator which direction to take.
	/// </summary>
	public void sheathWeapons()
    {
        animator.SetBool("WeaponsEquipped", false);
        animator.SetTrigger("Sheath-Unsheath");
    }

	public void unsheathWeapons()
    {
		animator.SetBool("WeaponsEquipped", true);
		animator.SetTrigger("Sheath-Unsheath");
    }

    //Debug Animation:
    public void triggerAnimationByButtonName()
    {
        // Fires the trigger named by the currently selected UI object, with whitespace trimmed, so
        // that object's name must match an Animator trigger exactly.
        this.animator.SetTrigger(EventSystem.current.currentSelectedGameObject.name.Trim());
    }

    // Use this for initialization
    void Start()
    {
        // These are cached here rather than in Awake, so a call that arrives before Start finds
        // them unset.
        this.animator = GetComponent<Animator>();
        this.puppetController = GetComponent<Puppet2D_GlobalControl>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public IEnumerator runTo(Vector3 targetPosition, float speed)
    {
        // The target takes the player's own y and z, so the run moves along x only.
        targetPosition.y = this.playerTransform.position.y;
        targetPosition.z = this.playerTransform.position.z;

        var difference = transform.position - targetPosition;
        var sqrMagnitude = difference.sqrMagnitude;

        // A squared distance below 0.1 is about 0.316 units, which counts as already there. No
        // animation or flip happens in that case.
        if (sqrMagnitude < 0.1F)
        {
            //We are there!
            yield break;
        }

        // This is true when the target lies to the right of the player. flip is set to its
        // opposite for the run and to it after arrival; a target on the right runs with flip false
        // and ends with flip true.
        bool orgFacingLeft = this.playerTransform.position.x < targetPosition.x;
        flipPlayer(!orgFacingLeft);

        animator.SetTrigger("Run");
        yield return H.SmoothMoveToVectorRoutineNoZ(playerTransform, targetPosition, speed, delegate (float x) { 
			double factor = -4;
            double maxSpeed = 4;
            // Animator speed follows -4x² + 4x of the callback value. It is 0 at x = 0 and x = 1
            // and peaks at 1 when x = 0.5; x = 0.25 gives 0.75.
            float newSpeed = (float)(factor*Mathf.Pow(x, 2) + maxSpeed * x);
            animator.speed = newSpeed;
        });

        // The callback leaves the speed at its last curve value, so it is reset before going back
        // to CombatIdle.
        animator.speed = 1;
        animator.SetTrigger("CombatIdle");
        flipPlayer(orgFacingLeft);
    }

    public void flipPlayer(bool flip)
    {
        puppetController.flip = flip;
    }

    public void faceRight()
    {
        flipPlayer(false);
    }

    public void faceLeft()
    {
        flipPlayer(true);
    }

    public void runToEnemy(float runSpeed = 0)
    {
        // A runSpeed of 0 means use runToEnemySpeed, so an explicit zero speed can't be requested.
        // This version starts the run and returns at once without waiting for arrival.
        if (runSpeed == 0)
        {
            runSpeed = runToEnemySpeed;
        }
        StartCoroutine(runTo(AnchorManager.Instance.enemyFrontPosition.position, runSpeed));
    }
	public void runToStartPos(float runSpeed = 0)
    {
        if (runSpeed == 0)
        {
            runSpeed = runToEnemySpeed;
        }
        StartCoroutine(runTo(AnchorManager.Instance.playerStartPosition.position, runSpeed));
    }

    /// <summary>
    /// Same as runToEnemy, but the caller can yield on this and resume only once runTo has
    /// finished.
    /// </summary>
    public IEnumerator runToEnemyRoutine(float runSpeed = 0)
    {
        if (runSpeed == 0)
        {
            runSpeed = runToEnemySpeed;
        }
        yield return StartCoroutine(runTo(AnchorManager.Instance.enemyFrontPosition.position, runSpeed));
    }
    public IEnumerator runToStartPosRoutine(float runSpeed = 0)
    {
        if (runSpeed == 0)
        {
            runSpeed = runToEnemySpeed;
        }
        yield return StartCoroutine(runTo(AnchorManager.Instance.playerStartPosition.position, runSpeed));
    }

    public IEnumerator attack()
    {
        // The 1.2 s wait is fixed and does not read the clip's length.
        animator.SetTrigger("ThrustR");
        yield return new WaitForSeconds(1.2F);

    }

    public void moveToBehindEnemy()
    {
        // This is an instant jump with the full Vector3, z included, unlike runTo, which keeps the
        // player's z.
        transform.position = AnchorManager.Instance.enemyBackPosition.position;
    }

    public void moveToStartPosition()
    {
        transform.position = AnchorManager.Instance.playerStartPosition.position;
    }

    public void win()
    {
        animator.SetTrigger("Win");
    }
    public void die()
    {
        animator.SetTrigger("Die02");
    }

    public void releaseWeapons()
    {
        // Each equipped weapon is reparented from its hand to the character root and handed over
        // to physics.
        foreach (var hand in characterHands)
        {
            if (hand.handheldInScene != null)
            {
                hand.handheldInScene.transform.parent = this.transform;
                hand.handheldInScene.enablePhysics(true);
            }
        }
    }

    public void throwWeaponFracture()
    {
        StartCoroutine(throwWeaponFractureRoutine());
    }

    public void drawBackWeaponFracture()
    {
        // Only raises the flag; the throwWeaponFractureRoutine that is already running does the
        // catch.
        tryingToCatchWeaponAfterFracture = true;
    }

    public IEnumerator throwWeaponFractureRoutine()
    {
        // This needs a CharacterHand with inHand Right and an equipped handheld. The local pose
        // and parent are saved so the weapon can be brought back to the hand.
        var rHandHeldInScene = characterHands.FirstOrDefault(x => x.inHand == HeldInHand.Right).handheldInScene;
        var startingLocalPos = rHandHeldInScene.transform.localPosition;
        var startingLocalRotation = rHandHeldInScene.transform.localRotation;
        var weaponParent = rHandHeldInScene.transform.parent;
        rHandHeldInScene.transform.parent = null;

        var rb2d = rHandHeldInScene.GetComponent<Rigidbody2D>();

        throwWeaponAtEnemy(rb2d);
        rHandHeldInScene.setSpriteShiny();

        rHandHeldInScene.detectEnemyCollision = true;
        H.print("Waiting for weapon to collide with enemy...");
        // hasCollidedWithEnemy is polled once per frame. Both flags are cleared afterwards so the
        // next throw starts clean.
        while (!rHandHeldInScene.hasCollidedWithEnemy)
        {
            yield return null;
        }
        H.print("Weapon collided with enemy!");
        rHandHeldInScene.detectEnemyCollision = false;
        rHandHeldInScene.hasCollidedWithEnemy = false;

        while (!tryingToCatchWeaponAfterFracture)
        {
            yield return null;
        }
        tryingToCatchWeaponAfterFracture = false;

        // Simulation is turned off and velocity cleared before the return tween, so physics does
        // not fight the scripted move.
        rb2d.simulated = false;
        rb2d.velocity = Vector2.zero;

        // The return pose is worked out from the parent's current world transform, so the weapon
        // lands in the hand even if the character has moved. Rotation and movement both take 0.3 s
        // in parallel. Only the move is awaited before reparenting.
        var targetPos = weaponParent.TransformPoint(startingLocalPos);
        var targetRotation = weaponParent.rotation * startingLocalRotation;
        StartCoroutine(H.smoothRotateTo(rHandHeldInScene.transform, targetRotation, 0.3F));
        yield return StartCoroutine(H.SmoothMoveToVectorRoutineNoZ(rHandHeldInScene.transform, targetPos, 0.3F));
        rHandHeldInScene.transform.parent = weaponParent;

        rHandHeldInScene.resetSpriteShiny();

        animator.SetTrigger("SpellFractureCatch");
        yield return null;
    }

    public IEnumerator drawBackWeaponFractureRoutine()
    {
        yield return null;
    }

    public void throwRightHandWeapon()
    {
        StartCoroutine(throwRightHandWeaponRoutine());
    }

    public void throwWeaponAtEnemy(Rigidbody2D throwThis)
    {
        // The throw aims at the enemy's Rigidbody2D world centre of mass.
        var enemy2DObj = battleController.enemyController.GetComponent<Rigidbody2D>();
        var targetPos = enemy2DObj.worldCenterOfMass;
        var throwSpeed = H.calculateBestThrowSpeed(H.to2D(throwThis.transform.position), targetPos, this.weaponThrowAirTime);
        throwThis.simulated = true;
        float massFactor = throwThis.mass / 10;
        throwThis.velocity = throwSpeed;
        // Spin scales with mass / 10: mass 5 gives 0.5, so the torque is -200. A negative torque
        // spins the weapon clockwise.
        throwThis.AddTorque(-400.0F * massFactor);
    }

    public IEnumerator throwRightHandWeaponRoutine(float inTime = 1F)
    {
        var rHandHeldInScene = characterHands.FirstOrDefault(x => x.inHand == HeldInHand.Right).handheldInScene;

        //Turn off hand item.
        rHandHeldInScene.transform.parent = null;
        // The right hand loses its GUI actions and the left hand's are rebuilt from its equipped
        // item.
        rightHandCharacterActions.setHandHeldActions(null, false);
        leftHandCharacterActions.setHandHeldActions(Singleton<CharacterEquipment>.Instance.GetEquipedItem(ItemSlotType.HandLeft) as HandHeld, true);

        var rb2d = rHandHeldInScene.GetComponent<Rigidbody2D>();

        throwWeaponAtEnemy(rb2d);

        // The thrown weapon stays fully visible for 3 s before the fade starts.
        yield return new WaitForSeconds(3F);

        List<SpriteRenderer> rends = rb2d.gameObject.GetComponentsInChildren<SpriteRenderer>().ToList();

        float timePassed = 0F;
        while (timePassed <= inTime)
        {
            foreach (var rend in rends)
            {
                // Alpha falls linearly. With inTime 1 and 0.25 s elapsed it is 0.75. Time is added
                // after the yield, so the first frame still draws alpha 1.
                float alpha = 1F - (timePassed / inTime);

                rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, alpha);
            }

            yield return null;
            timePassed += Time.deltaTime;
        }


        // The loop stops before alpha reaches exactly 0, so a final pass forces full transparency
        // before destroying the object.
        foreach (var rend in rends)
        {
            rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, 0);
        }

        Destroy(rb2d.gameObject);
    }

    public void effectShadowEnchant()
    {
        shadowEnchant.gameObject.SetActive(true);
        shadowEnchant.Play(true);
    }

    public void effectShadowCleave()
    {
        shadowCleave.gameObject.SetActive(true);
        shadowCleave.Play(true);
    }

    public void createShadowProjectile()
    {
        // The projectile spawns at the right hand's position and needs a right-hand CharacterHand.
        Transform spawnPosTransform = characterHands.FirstOrDefault(x => x.inHand == HeldInHand.Right).transform;



        var projectile = Instantiate(this.shadowProjectilePrefab, spawnPosTransform.position, Quaternion.identity);

        this.shadowProjectileInstance = projectile;

        var targetPos = battleController.enemyController.rigidBody2D.worldCenterOfMass;
        // The aim point is 0.4 above the enemy's centre of mass and keeps the projectile's own z.
        // LookAt points the projectile's forward at it, and shootShadowProjectile later pushes
        // along that forward.
        var worldPosition = new Vector3(targetPos.x, targetPos.y + 0.4F, projectile.transform.position.z);

        projectile.transform.LookAt(worldPosition);

        StartCoroutine(scaleShadowProjectile());
    }

    public IEnumerator scaleShadowProjectile(float inTime = 0.45F)
    {
        // Time starts just above zero, and the wait of one frame comes before the projectile's
        // MagicProjectileScript2D is read.
        float timePassed = 0.0001F;
        var targetScale = Vector3.one;

        yield return null;

        var projectileParticle = this.shadowProjectileInstance.GetComponent<MagicProjectileScript2D>().projectileParticle.transform;

        while (timePassed < inTime)
        {
            // Scale grows linearly to one. With inTime 0.45 and 0.15 s elapsed the scale is about
            // 0.333.
            float percent = (timePassed / inTime);
            var newScale = percent * targetScale;

            projectileParticle.transform.localScale = newScale;

            timePassed += Time.deltaTime;
            yield return null;
        }
        projectileParticle.transform.localScale = targetScale;
    }

    public void shootShadowProjectile()
    {
        // The force acts along the direction set by LookAt in createShadowProjectile, and its
        // strength is projectileSpeed.
        this.shadowProjectileInstance.GetComponent<Rigidbody2D>().AddForce(this.shadowProjectileInstance.transform.forward * this.projectileSpeed);
    }

    public void biteDarkenEnv()
    {
        // The renderer is enabled before the tween plays. biteLightenEnv only reverses the tween
        // and leaves the renderer enabled.
        this.biteDarkenSpriteRenderer.enabled = true;
        this.biteDarkenTween.PlayForward();
    }

    public void biteCloudFX()
    {
        smokePoofEnemy.startPoofGroup();
    }

    public void biteLightenEnv()
    {
        this.biteDarkenTween.PlayReverse();
    }

    public void biteBloodFX()
    {
        FXManager.Instance.spawnEnemyBloodBiteFX();
    }

    public void pickupEnemy()
    {
        // pickupEnemy and releaseEnemy only flip this flag on battleController.
        battleController.enemyIsPickedUp = true;
    }

    public void releaseEnemy()
    {
        battleController.enemyIsPickedUp = false;
    }

    public void letEnemyRunBackIn()
    {
        // 1F is passed as the run speed to the enemy's own runToStartPosRoutine.
        StartCoroutine(battleController.enemyController.runToStartPosRoutine(1F));
    }

    public void playBackstabSmokeFXAtPlayerCurrentPos()
    {

        // playBackstabSmokeFXAtPlayerCurrentPos and playBackstabSmokeFXAtPlayerStartPos both move
        // and play emitter 1. playBackstabSmokeFXBehindEnemy uses emitter 2.
        this.backstabSmokeEffectTransform1.position = H.putInVectorAtX(battleController.playerCharacter.transform.position.x, backstabSmokeEffectTransform1.position);
        backstabSmokeEffectFree1.Play();
    }
    public void playBackstabSmokeFXBehindEnemy()
    {
        this.backstabSmokeEffectTransform2.position = H.putInVectorAtX(AnchorManager.Instance.enemyBackPosition.position.x, backstabSmokeEffectTransform2.position);
        backstabSmokeEffectFree2.Play();
    }
    public void playBackstabSmokeFXAtPlayerStartPos()
    {

        this.backstabSmokeEffectTransform1.position = H.putInVectorAtX(AnchorManager.Instance.playerStartPosition.position.x, backstabSmokeEffectTransform1.position);
        backstabSmokeEffectFree1.Play();
    }
}
