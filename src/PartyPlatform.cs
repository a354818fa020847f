/*
 * Drives the party side of the battle scene. It keeps up to three hero models parented under slot
 * markers, and it turns named attacks into timed effects, damage, healing, buffs and debuffs.
 * Start caches the markers, the effect spawn point, the monster platform and the camera,
 * subscribes to EventHandler events and builds all three slots; OnDestroy removes the same
 * subscriptions. PartyAttack takes an attack name and its caster, then hands off to one method per
 * attack, run as a coroutine when the attack has delays. Those methods read per-level values from
 * HeroTemplate arrays, call the combat, party, monster and buff managers, and briefly move the
 * shared slot markers for melee lunges.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PartyPlatform : MonoBehaviour {
// Unity Declares
	
	private Transform myTransform;
	/// <summary>
	/// Child point where ranged projectiles and several self-cast effects are spawned; it is found
	/// by name in Start, so every attack method relies on Start having run first.
	/// </summary>
	private Transform EffectSpawnTransform;
	/// <summary>
	/// Cached transform of the scene object named "MonsterPlatform"; melee attacks lunge to a point
	/// relative to it and monster-targeted effects spawn on it.
	/// </summary>
	private Transform MonsterPlatformTransform;
	
// Public Declares
	
	public GameObject DamageNumbersPrefab;
	
// Declares
	
	private Camera GameCameraRef;
	
	/// <summary>
	/// Live hero model per party slot (0, 1, 2), replaced by UpdateHero. A non-null entry is also
	/// used by Patronage and Rally to decide which slots get an effect.
	/// </summary>
	private GameObject[] HeroObjects = new GameObject[3];
	/// <summary>
	/// Transformation model per slot, created and destroyed by HeroTransform while the matching
	/// HeroObjects entry is hidden rather than destroyed.
	/// </summary>
	private GameObject[] HeroTransformObjects = new GameObject[3];
	
	/// <summary>
	/// Slot markers A, B and C for party IDs 0, 1 and 2. Hero models are parented to them, so
	/// moving a marker moves its hero; the melee lunge methods rely on this.
	/// </summary>
	private Transform[] HeroTransforms = new Transform[3];
		
	
	/// <summary>
	/// Lookups by child name and scene name run here instead of in field initializers, because the
	/// hierarchy is only available once the component is live. A missing name makes the following
	/// .transform access throw.
	/// </summary>
	void Start() {
		myTransform = transform;
		
		// Index order matters: array position equals the party ID that PartyManager and the event
		// arguments use.
		HeroTransforms[0] = myTransform.FindChild("HeroAMarker").transform;
		HeroTransforms[1] = myTransform.FindChild("HeroBMarker").transform;
		HeroTransforms[2] = myTransform.FindChild("HeroCMarker").transform;
		
		EffectSpawnTransform = myTransform.FindChild("EffectSpawnPoint").transform;
		MonsterPlatformTransform = GameObject.Find("MonsterPlatform").transform;
		
		GameCameraRef = GameObject.Find("GameCamera").GetComponent<Camera>();
		
		
		// Subscriptions happen before the three PartyUpdated calls below, so that a party change
		// raised during this setup is still handled.
		EventHandler.PartyUpdated += PartyUpdated;
		EventHandler.PartyAttack += PartyAttack;
		
		EventHandler.PlayDamageNumbers += PlayDamageNumbers;
		
		EventHandler.HeroTransform += HeroTransform;
		
		// Builds the initial models for all three slots, because no PartyUpdated event has been
		// raised for this object yet.
		PartyUpdated(0);
		PartyUpdated(1);
		PartyUpdated(2);

	}
	
	/// <summary>
	/// Removes exactly the four handlers added in Start, so the static events stop calling into
	/// this object after it is destroyed.
	/// </summary>
	void OnDestroy() {
		EventHandler.PartyUpdated -= PartyUpdated;
		EventHandler.PartyAttack -= PartyAttack;
		
		EventHandler.PlayDamageNumbers -= PlayDamageNumbers;
		EventHandler.HeroTransform -= HeroTransform;

	}
	
	/// <summary>
	/// Event handler for a change in one party slot; it rebuilds only that slot.
	/// </summary>
	private void PartyUpdated(int iPartyID) {
		UpdateHero(iPartyID);
	}
	
	/// <summary>
	/// Rebuilds one slot: the old model is destroyed first, then a new one is created from the
	/// template at the marker's position and parented to the marker. If the template has no
	/// HeroObject, nothing is created, and the slot keeps the reference to the destroyed object.
	/// </summary>
	private void UpdateHero(int iPartyID) {
		// Delete Hero Object
		if(HeroObjects[iPartyID] != null) {
			Destroy(HeroObjects[iPartyID]);
		}
		// iPartyID must be 0 to 2; larger values fail on the three-element arrays before or after
		// this call.
		HeroTemplate Hero = PartyManager.GetPartyMemberData(iPartyID);
		if(Hero.HeroObject != null) {
			HeroObjects[iPartyID] = (GameObject)Instantiate(Hero.HeroObject, HeroTransforms[iPartyID].position, Quaternion.identity);
			// Parenting after instantiation keeps the world position just set and makes the model
			// follow the marker during lunges.
			HeroObjects[iPartyID].transform.parent = HeroTransforms[iPartyID];
		}
	}
	
	/// <summary>
	/// Transformation toggle. On true it hides the base model's renderer and spawns the template's
	/// HeroTransformObject under the same marker. On false it shows the base model again and
	/// destroys the transformation model if one exists. The base model itself is never destroyed
	/// here, so it is ready to reappear.
	/// </summary>
	private void HeroTransform(int ID, bool bTransformed) {
		if(bTransformed) {
			HeroTemplate Hero = PartyManager.GetPartyMemberData(ID);
			// Hiding happens before the new object is spawned, so both models are never drawn
			// together.
			ToggleHeroVisibility(ID, false);
			HeroTransformObjects[ID] = (GameObject)Instantiate(Hero.HeroTransformObject, HeroTransforms[ID].position, Quaternion.identity);
			HeroTransformObjects[ID].transform.parent = HeroTransforms[ID];
			
		}
		else {
			ToggleHeroVisibility(ID, true);
			if(HeroTransformObjects[ID] != null) {
				Destroy(HeroTransformObjects[ID]);
			}
		}
	}
	
	/// <summary>
	/// Pops a damage number over one hero. IDs outside 0 to 2 are ignored, so callers can pass
	/// values such as -1 without a lookup failure.
	/// </summary>
	private void PlayDamageNumbers(int iDamage, int ID, string sType, float fRatio) {
		if(ID > -1 && ID < 3) {
			// The point three units above the marker is converted to viewport coordinates, where
			// the visible area spans 0 to 1 on x and y, and that vector is used as the spawn
			// position of the prefab.
			GameObject Numbers = (GameObject)Instantiate(DamageNumbersPrefab, GameCameraRef.WorldToViewportPoint(HeroTransforms[ID].position + new Vector3(0, 3, 0)), Quaternion.identity);
			DamageNumbers FinalNumbers = Numbers.GetComponent<DamageNumbers>();
			// Passes the amount, type label and ratio straight through to the DamageNumbers
			// component; their meaning is decided there.
			FinalNumbers.TextSettings(iDamage, sType, fRatio);
		}
	}
	
	/// <summary>
	/// Toggles only the renderer on the root of the hero model, so the object and its components
	/// stay active and can be shown again later. An empty slot is skipped.
	/// </summary>
	private void ToggleHeroVisibility(int ID, bool bVisible) {
		if(HeroObjects[ID] != null) {
			HeroObjects[ID].renderer.enabled = bVisible;
		}
	}
	
	/// <summary>
	/// Event handler for a hero using an attack. Nothing happens unless GameManager reports the
	/// "Battle" state. The name is matched exactly, case included, against the case labels; an
	/// unmatched name only logs an error. Attacks with delays are started as coroutines on this
	/// component; instant ones run to completion here.
	/// </summary>
	private void PartyAttack(string AttackType, HeroTemplate Hero) {
		if(GameManager.AreWeIn("Battle")) {
			
			// Logs every cast in battle, including names that then fall through to the default
			// branch.
			Debug.Log(Hero.HeroName + " IS CASTING " + AttackType + "\n");
			
			#region AttackType
			// Case labels must equal the attack names sent with the event; "Naughty or Nice" uses
			// a lower-case "or", and "Leaf Slice" is routed to ALeafCut.
			switch(AttackType) {

			#region Archer
			
			#region Arrow
			 case "Arrow": 
				StartCoroutine(AArrow(Hero));
				break;
			
			#endregion

			#region Quickfire
			case "Quickfire": 
				StartCoroutine(AQuickfire(Hero));
				break;
			
			#endregion

			#region Charged Shot
			case "Charged Shot": 
				StartCoroutine(AChargedShot(Hero));
				break;
			
			#endregion

			#endregion

			#region River Spirit

			#region Splash
			case "Splash":
				StartCoroutine(ASplash(Hero));
				break;
			#endregion

			#region Life Current
			case "Life Current":
				// Life Current heals at once, so it is a plain call rather than a coroutine.
				ALifeCurrent(Hero);
			break;
			#endregion

			#region Drench
			case "Drench":
				ADrench(Hero);
				break;
				
			#endregion

			#endregion

			#region Swordmaster

			#region Stab
			case "Stab":
				StartCoroutine(AStab(Hero));
				break;
			#endregion

			#region Triple Strike
			case "Triple Strike":
				StartCoroutine(ATripleStrike(Hero));
				break;
			#endregion

			#region Fury Strike
			case "Fury Strike":
				StartCoroutine(AFuryStrike(Hero));
				break;
			#endregion

			#endregion

			#region Silkfoot

			#region Quick Hands
			case "Quick Hands":
				StartCoroutine(AQuickHands(Hero));
				break;
			#endregion

			#region Patronage
			case "Patronage":
				APatronage(Hero);
				break;
			#endregion

			#region Hire Assassin
			case "Hire Assassin":
				StartCoroutine(AHireAssassin(Hero));
				break;
			#endregion

			#endregion

			#region TribalHunter

			#region Spear Toss
			case "Spear Toss":
				StartCoroutine(ASpearToss(Hero));
				break;
			#endregion

			#region Poison Spear
			case "Poison Spear":
				StartCoroutine(APoisonSpear(Hero));
				break;
			#endregion

			#region Easy Prey
			case "Easy Prey":
				AEasyPrey(Hero);
				break;
			#endregion
			#endregion

			#region FlamePriestess

			#region Fireball
			case "Fireball":
				StartCoroutine(AFireball(Hero));
				break;
			#endregion 

			#region Scorch
			case "Scorch":
				AScorch(Hero);
				break;
			#endregion

			#region Inner Flame
			case "Inner Flame":
				AInnerFlame(Hero);
				break;
			#endregion

			#endregion

			#region Frost Wizard

			#region Snowball
			case "Snowball":
				StartCoroutine(ASnowball(Hero));
				break;
			#endregion
			
			#region Flash Freeze
			case "Flash Freeze":
				AFlashFreeze(Hero);
				break;
			#endregion
			
			#region Ice Comet
			case "Ice Comet":
				StartCoroutine(AIceComet(Hero));
				break;
			#endregion

			#endregion

			#region Storm Jarl
			
			#region Smash
			case "Smash":
				StartCoroutine(ASmash(Hero));
				break;
			#endregion
			
			#region Static Charge
			case "Static Charge":
				AStaticCharge(Hero);
				break;
			#endregion

			#region Storm Strike
			case "Storm Strike":
				StartCoroutine(AStormStrike(Hero));
				break;	
			#endregion
			
			#endregion

			#region Field Captain

			#region Pierce
			case "Pierce":
				StartCoroutine(APierce(Hero));
				break;
			#endregion

			#region Fortify
			case "Fortify":
				AFortify(Hero);
				break;
			#endregion
			
			#region Rally
			case "Rally":
				ARally(Hero);
				break;
			#endregion
			
			#endregion

			#region Mountain King

			#region Pickaxe
			case "Pickaxe":
				StartCoroutine(APickaxe(Hero));
				break;
			#endregion

			#region Tremor
			case "Tremor":
				ATremor(Hero);
				break;
			#endregion

			#region Quake
			case "Quake":
				StartCoroutine(AQuake(Hero));
				break;
			#endregion

			#endregion

			#region High Oracle

			#region Bolt
			case "Bolt":
				StartCoroutine(ABolt(Hero));
				break;
			#endregion

			#region Flash
			case "Flash":
				AFlash(Hero);
				break;
			#endregion

			#region Prophecy
			case "Prophecy":
				AProphecy(Hero);
			break;
			#endregion

			#endregion

			#region Noble Assassin

			#region Cut
			case "Cut":
				StartCoroutine(ACut(Hero));
				break;
			#endregion

			#region Smokebomb
			case "Smokebomb":
				ASmokebomb(Hero);
				break;
			#endregion

			#region Backstab
			case "Backstab":
				StartCoroutine(ABackstab(Hero));
				break;
			#endregion

			#endregion

			#region Songbird

			#region Strum
			case "Strum":
				StartCoroutine(AStrum(Hero));
				break;
			#endregion

			#region Lullaby
			case "Lullaby":
				StartCoroutine(ALullaby(Hero));
				break;
			#endregion

			#region Healing Song
			case "Healing Song":
				AHealingSong(Hero);
				break;
			#endregion
			#endregion

			#region Lord Timber

			#region Slash
			case "Slash":
				StartCoroutine(ASlash(Hero));
				break;			
			#endregion

			#region Shout
			case "Shout":
				AShout(Hero);
				break;			
			#endregion

			#region True Form
			case "True Form":
				ATrueForm(Hero);
				break;
			#endregion
			
			#endregion

			#region Northern Empress

			#region Dagger
			case "Dagger":
				StartCoroutine(ADagger(Hero));
				break;
			#endregion

			#region Focus
			case "Focus":
				AFocus(Hero);
				break;
			#endregion

			#region Charm
			case "Charm":
				ACharm(Hero);
				break;
			#endregion

			#endregion

			#region Royal Shaman

			#region Leaf Cut
			case "Leaf Slice":
				StartCoroutine(ALeafCut(Hero));
				break;
			#endregion

			#region Nature's Cloak
			case "Nature's Cloak":
				ANaturesCloak(Hero);
				break;
			#endregion

			#region Healing Wind
			case "Healing Wind":
				StartCoroutine(AHealingWind(Hero));
				break;
			#endregion

			#endregion
			
			#region Santa Claus

			#region Gift Exchange
			case "Gift Exchange":
				StartCoroutine(AGiftExchange(Hero));
				break;
			#endregion

			#region Tree Assault
			case "Tree Assault":
				ATreeAssault(Hero);
				break;
			#endregion
			
			#region Naughty Or Nice
			case "Naughty or Nice":
				StartCoroutine(ANaughtyOrNice(Hero));
				break;
			#endregion
			
			#endregion
			
			#region Frosty Snowman

			#region Coal Toss
			case "Coal Toss":
				StartCoroutine(ACoalToss(Hero));
				break;
			#endregion

			#region Spit Carrot
			case "Spit Carrot":
				StartCoroutine(ASpitCarrot(Hero));
				break;
			#endregion

			#region Tasty Cocoa
			case "Tasty Cocoa":
				ATastyCocoa(Hero);
				break;
			#endregion

			#endregion
			
			#region Pope Vocabulary

			#region Pew
			case "Pew":
				StartCoroutine(APew(Hero));
			break;
			#endregion

			#region Papal Power
			case "Papal Power":
				APapalPower(Hero);
			break;
			#endregion
			
			#region Divine Intervention
			case "Divine Intervention":
				StartCoroutine(ADivineIntervention(Hero));
				break;
			#endregion
			#endregion
			
			// Unknown names are logged and otherwise ignored, so a misspelled attack has no effect
			// in battle.
			default: 
				Debug.Log("ERROR: " + AttackType + " NOT FOUND!\n");
				break;
			}
			#endregion
		}
	}
	
	#region Arrow Attacks
	
	#region Arrow
	/// <summary>
	/// Basic ranged pattern shared by several heroes: spawn the projectile at the effect point,
	/// wait 0.3 s, then deal MainA percent of iDamage. For example, MainA 150 and iDamage 40 give
	/// 150 × 0.01 × 40 = 60 damage.
	/// </summary>
	private IEnumerator AArrow(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/ArcwoodRanger/Arrow", typeof(GameObject)), EffectSpawnTransform.position, Quaternion.identity);	
		yield return new WaitForSeconds(0.3f);
		CombatManager.DamageMonster(Hero.iPartyID, Hero.MainA[Hero.iMainAttackLevel]*0.01f*Hero.iDamage, false);
		// -1 is passed as the effect target here and in every other TriggerPlayEffect call in this
		// class.
		EventHandler.TriggerPlayEffect("ImpactFlare", -1);
	}
	#endregion
	
	#region Quickfire
	/// <summary>
	/// Two projectiles 0.15 s apart, then two hits 0.15 s apart, each StrongA percent of iDamage;
	/// StrongA 80 and iDamage 50 give 40 per hit and 80 in total.
	/// </summary>
	private IEnumerator AQuickfire(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/ArcwoodRanger/Quickfire", typeof(GameObject)), EffectSpawnTransform.position, Quaternion.identity);	
		yield return new WaitForSeconds(0.15f);
		Instantiate((GameObject)Resources.Load("Attacks/Hero/ArcwoodRanger/Quickfire", typeof(GameObject)), EffectSpawnTransform.position, Quaternion.identity);	
		yield return new WaitForSeconds(0.15f);
		CombatManager.DamageMonster(Hero.iPartyID, Hero.StrongA[Hero.iStrongAttackLevel]*0.01f*Hero.iDamage, false);
		EventHandler.TriggerPlayEffect("ImpactFlare", -1);
		yield return new WaitForSeconds(0.15f);
		// Both crit buffs (value 50, duration 0.25 in ACTIVE mode) are given right before the
		// second DamageMonster call, so they are in place at that hit; the first hit has already
		// landed without them.
		PartyBuffManager.GiveBuff(Hero.iPartyID, "BONUSCRTCHANCE", "ACTIVE", 0.25f, 50);
		PartyBuffManager.GiveBuff(Hero.iPartyID, "BONUSCRTAMNT", "ACTIVE", 0.25f, 50);
		CombatManager.DamageMonster(Hero.iPartyID, Hero.StrongA[Hero.iStrongAttackLevel]*0.01f*Hero.iDamage, false);
		EventHandler.TriggerPlayEffect("ImpactFlare", -1);
	}
	#endregion

	#region Charged Shot
	/// <summary>
	/// Unlike the basic shot, damage is the flat UltraA value for the level and is not scaled by
	/// iDamage.
	/// </summary>
	private IEnumerator AChargedShot(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/ArcwoodRanger/ChargedShot", typeof(GameObject)), EffectSpawnTransform.position, Quaternion.identity);	
		yield return new WaitForSeconds(0.25f);
		CombatManager.DamageMonster(Hero.iPartyID, Hero.UltraA[Hero.iUltraAttackLevel], false);
		EventHandler.TriggerPlayEffect("ImpactFlareBig", -1);
	}
	#endregion
	#endregion

	#region River Spirit Attacks

	#region Splash
	/// <summary>
	/// Same timing and MainA-percent formula as AArrow, with its own projectile.
	/// </summary>
	private IEnumerator ASplash(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/RiverSpirit/Splash", typeof(GameObject)), EffectSpawnTransform.position, Quaternion.identity);	
		yield return new WaitForSeconds(0.3f);
		CombatManager.DamageMonster(Hero.iPartyID, Hero.MainA[Hero.iMainAttackLevel]*0.01f*Hero.iDamage, false);
		EventHandler.TriggerPlayEffect("ImpactFlare", -1);
	}
	#endregion
	
	#region Life Current
	/// <summary>
	/// Heals whichever party member has the lowest current/max HP ratio. The search starts from
	/// PartyList[0] and replaces it only on a strictly lower ratio, so on a tie the earlier member
	/// wins; an empty list throws on the index.
	/// </summary>
	private void ALifeCurrent(HeroTemplate Hero) {
		List<HeroTemplate> PartyList = PartyManager.GetPartyList();
		HeroTemplate HurtHero = PartyList[0];
		foreach(HeroTemplate OtherHero in PartyList) {
			// GetPartyMemberCurrentHP returns current HP at index 0 and max HP at index 1. The
			// 1.0f factor forces float division: 30/100 gives 0.3 and 45/90 gives 0.5, so the
			// first hero is picked, where integer division would give 0 for both.
			if((1.0f*PartyManager.GetPartyMemberCurrentHP(OtherHero.iPartyID)[0])/(PartyManager.GetPartyMemberCurrentHP(OtherHero.iPartyID)[1]) < (1.0f*PartyManager.GetPartyMemberCurrentHP(HurtHero.iPartyID)[0])/(PartyManager.GetPartyMemberCurrentHP(HurtHero.iPartyID)[1])) {
				HurtHero = OtherHero;
			}
		}
		// The heal effect is spawned at the chosen hero's marker, not at the caster's.
		Instantiate((GameObject)Resources.Load("Attacks/Hero/RiverSpirit/LifeCurrent", typeof(GameObject)), HeroTransforms[HurtHero.iPartyID].position, Quaternion.identity);	
		// Heal amount is the flat StrongA value for the caster's level; the three boolean flags
		// are passed through to PartyManager.HealHero unchanged.
		PartyManager.HealHero(Hero.StrongA[Hero.iStrongAttackLevel], HurtHero.iPartyID, false, true, true);	
	}
	#endregion
	
	#region Drench
	/// <summary>
	/// Instant ultra: flat UltraA damage, camera shake, and a stun on the monster. The stun uses
	/// count 1 in turn-based mode and 5 in ACTIVE mode, with 5 as the value in both.
	/// </summary>
	private void ADrench(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/RiverSpirit/Drench", typeof(GameObject)), MonsterPlatformTransform.position, Quaternion.identity);	
		CombatManager.DamageMonster(Hero.iPartyID, Hero.UltraA[Hero.iUltraAttackLevel], false);
		EventHandler.TriggerCameraShake(2f, 2, .2f);
		EventHandler.TriggerPlayEffect("ImpactFlareBig", -1);
		if(MiscValues.IsZenTurnBased()) {
			MonsterBuffManager.GiveBuff("STUN", "TURNBASED", 1, 5);
		}
		else {
			MonsterBuffManager.GiveBuff("STUN", "ACTIVE", 5, 5);
		}
		
	}

	#endregion

	#endregion

	#region Swordmaster Attacks
	
	#region Stab
	/// <summary>
	/// Melee pattern: damage lands at once, then the caster's marker jumps to 2 units left of the
	/// monster platform in world space for 0.2 s before its saved local position is restored. Stab
	/// deals plain iDamage and gives the caster a BONUSDMG buff of MainA.
	/// </summary>
	private IEnumerator AStab(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/Swordmaster/Slash", typeof(GameObject)), MonsterPlatformTransform.position, Quaternion.identity);	
		EventHandler.TriggerPlayEffect("ImpactFlare", -1);
		CombatManager.DamageMonster(Hero.iPartyID, Hero.iDamage, false);
		if(MiscValues.IsZenTurnBased()) {
			// Turn-based mode gets a short count (3) and ACTIVE mode a longer one (20); this split
			// is repeated in most buff calls below.
			PartyBuffManager.GiveBuff(Hero.iPartyID, "BONUSDMG", "TURNBASED", 3, Hero.MainA[Hero.iMainAttackLevel]);
		}
		else {
			PartyBuffManager.GiveBuff(Hero.iPartyID, "BONUSDMG", "ACTIVE", 20, Hero.MainA[Hero.iMainAttackLevel]);
		}
		// The local position is saved, not the world position, so restoring it puts the marker
		// back relative to the platform even if the platform itself moved during the wait.
		Vector3 vHeroHomePosition = HeroTransforms[Hero.iPartyID].localPosition;
		HeroTransforms[Hero.iPartyID].position = MonsterPlatformTransform.position - Vector3.right*2f;
		yield return new WaitForSeconds(0.2f);
		HeroTransforms[Hero.iPartyID].localPosition = vHeroHomePosition;
	}
	#endregion
	
	#region Triple Strike
	/// <summary>
	/// Lunges once, then applies three hits 0.1 s apart at half of iDamage each (iDamage 40 gives
	/// 20 + 20 + 20), restoring the marker only after the last hit.
	/// </summary>
	private IEnumerator ATripleStrike(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/Swordmaster/TripleStrike", typeof(GameObject)), MonsterPlatformTransform.position, Quaternion.identity);	
		Vector3 vHeroHomePosition = HeroTransforms[Hero.iPartyID].localPosition;
		HeroTransforms[Hero.iPartyID].position = MonsterPlatformTransform.position - Vector3.right*2f;
		// Three hits at half iDamage each. The buff is re-given on every hit, and the turn-based
		// branch uses MainA where the real-time branch uses StrongA.
		for(int i = 0; i < 3; i++) {
			if(MiscValues.IsZenTurnBased()) {
				PartyBuffManager.GiveBuff(Hero.iPartyID, "BONUSDMG", "TURNBASED", 3, Hero.MainA[Hero.iMainAttackLevel]);
			}
			else {
				PartyBuffManager.GiveBuff(Hero.iPartyID, "BONUSDMG", "ACTIVE", 20, Hero.StrongA[Hero.iStrongAttackLevel]);
			}
			EventHandler.TriggerPlayEffect("ImpactFlare", -1);
			CombatManager.DamageMonster(Hero.iPartyID, Hero.iDamage*0.5f, false);
			yield return new WaitForSeconds(0.1f);
		}
		HeroTransforms[Hero.iPartyID].localPosition = vHeroHomePosition;
	}
	#endregion
	
	#region Fury Strike
	/// <summary>
	/// Ultra lunge: UltraA percent of iDamage, a large impact flare and camera shake, then the same
	/// 0.2 s lunge-and-return as Stab.
	/// </summary>
	private IEnumerator AFuryStrike(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/Swordmaster/FuryStrike", typeof(GameObject)), MonsterPlatformTransform.position, Quaternion.identity);	
		EventHandler.TriggerPlayEffect("ImpactFlareBig", -1);
		CombatManager.DamageMonster(Hero.iPartyID, Hero.UltraA[Hero.iUltraAttackLevel]*0.01f*Hero.iDamage, false);
		EventHandler.TriggerCameraShake(2f, 2, .2f);
		Vector3 vHeroHomePosition = HeroTransforms[Hero.iPartyID].localPosition;
		HeroTransforms[Hero.iPartyID].position = MonsterPlatformTransform.position - Vector3.right*2f;
		yield return new WaitForSeconds(0.2f);
		HeroTransforms[Hero.iPartyID].localPosition = vHeroHomePosition;
	}
	#endregion
	#endregion

	#region Silkfoot Attacks

	#region Quick Hands
	/// <summary>
	/// Melee hit for plain iDamage that also gives the party MainA gold for the level; the false
	/// flag is passed to GivePartyGold as is.
	/// </summary>
	private IEnumerator AQuickHands(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/Silkfoot/QuickHands", typeof(GameObject)), MonsterPlatformTransform.position, Quaternion.identity);	
		EventHandler.TriggerPlayEffect("ImpactFlare", -1);
		CombatManager.DamageMonster(Hero.iPartyID, Hero.iDamage, false);
		PartyInventoryManager.GivePartyGold(Hero.MainA[Hero.iMainAttackLevel], false);
		Vector3 vHeroHomePosition = HeroTransforms[Hero.iPartyID].localPosition;
		HeroTransforms[Hero.iPartyID].position = MonsterPlatformTransform.position - Vector3.right*2f;
		yield return new WaitForSeconds(0.2f);
		HeroTransforms[Hero.iPartyID].localPosition = vHeroHomePosition;
	}
	#endregion

	#region Patronage
	/// <summary>
	/// Gives BONUSARMOR of StrongA with -1 passed as the party ID where other calls pass one hero's
	/// ID, then spawns the Patronage effect on each slot that holds a hero model.
	/// </summary>
	private void APatronage(HeroTemplate Hero) {
		if(MiscValues.IsZenTurnBased()) {
			PartyBuffManager.GiveBuff(-1, "BONUSARMOR", "TURNBASED", 3, Hero.StrongA[Hero.iStrongAttackLevel]);
		}
		else {
			PartyBuffManager.GiveBuff(-1, "BONUSARMOR", "ACTIVE", 20, Hero.StrongA[Hero.iStrongAttackLevel]);
		}
		for(int i = 0; i < 3; i++) {
			if(HeroObjects[i] != null) {
				Instantiate((GameObject)Resources.Load("Attacks/Hero/Silkfoot/Patronage", typeof(GameObject)), HeroTransforms[i].position, Quaternion.identity);	
			}
		}
	}
	#endregion
	
	#region Hire Assassin
	/// <summary>
	/// Spawns the assassin 2 units left of the monster, and after 0.2 s deals UltraA plus a bonus
	/// from current party gold.
	/// </summary>
	private IEnumerator AHireAssassin(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/Silkfoot/HireAssassin", typeof(GameObject)), MonsterPlatformTransform.position - Vector3.right*2f, Quaternion.identity);	
		yield return new WaitForSeconds(0.2f);
		// Gold is capped at 2000 before dividing by 5, so the bonus never exceeds 400: 3500 gold
		// gives min(3500, 2000) / 5 = 400, and 1000 gold gives 200.
		float fPartyGold = Mathf.Min(PartyInventoryManager.GetPartyGold(), 2000);
		float fGoldModify = fPartyGold/5;
		EventHandler.TriggerPlayEffect("ImpactFlareBig", -1);
		CombatManager.DamageMonster(Hero.iPartyID, Hero.UltraA[Hero.iUltraAttackLevel]+fGoldModify, false);
	}
	#endregion

	#endregion
	
	#region Tribal Hunter Attacks
	
	#region Spear Toss
	/// <summary>
	/// Same ranged timing and MainA-percent formula as AArrow.
	/// </summary>
	private IEnumerator ASpearToss(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/TribalHunter/SpearToss", typeof(GameObject)), EffectSpawnTransform.position, Quaternion.identity);	
		yield return new WaitForSeconds(0.3f);
		CombatManager.DamageMonster(Hero.iPartyID, Hero.MainA[Hero.iMainAttackLevel]*0.01f*Hero.iDamage, false);
		EventHandler.TriggerPlayEffect("ImpactFlare", -1);
	}
	#endregion
	
	#region Poison Spear
	/// <summary>
	/// After 0.3 s deals flat StrongA damage, then gives the monster a BONUSDMG buff with the
	/// negated StrongB value, lowering its damage for count 1 in turn-based mode or 10 in ACTIVE
	/// mode.
	/// </summary>
	private IEnumerator APoisonSpear(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/TribalHunter/PoisonSpear", typeof(GameObject)), EffectSpawnTransform.position, Quaternion.identity);	
		yield return new WaitForSeconds(0.3f);
		EventHandler.TriggerPlayEffect("ImpactFlare", -1);
		CombatManager.DamageMonster(Hero.iPartyID, Hero.StrongA[Hero.iStrongAttackLevel], false);
		if(MiscValues.IsZenTurnBased()) {
			MonsterBuffManager.GiveBuff("BONUSDMG", "TURNBASED", 1, -Hero.StrongB[Hero.iStrongAttackLevel]);
		}
		else {
			MonsterBuffManager.GiveBuff("BONUSDMG", "ACTIVE", 10, -Hero.StrongB[Hero.iStrongAttackLevel]);
		}
		
	}
	#endregion
	
	#region Easy Prey
	/// <summary>
	/// Stuns the monster with STUNHEX. The length comes from UltraATB in turn-based mode and UltraA
	/// in ACTIVE mode.
	/// </summary>
	private void AEasyPrey(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/TribalHunter/EasyPrey", typeof(GameObject)), MonsterPlatformTransform.position, Quaternion.identity);
		if(MiscValues.IsZenTurnBased()) {
			// Random.Range with int arguments excludes its upper bound, so the +1 makes UltraATB
			// reachable: UltraATB 3 gives a random count of 1, 2 or 3.
			MonsterBuffManager.GiveBuff("STUNHEX", "TURNBASED", UnityEngine.Random.Range(1, Hero.UltraATB[Hero.iUltraAttackLevel]+1), 0);
		}
		else {
			MonsterBuffManager.GiveBuff("STUNHEX", "ACTIVE", Hero.UltraA[Hero.iUltraAttackLevel], 0);
		}
	}
	#endregion

	#endregion
	
	#region Flame Priestess Attacks
	
	#region Fireball
	/// <summary>
	/// Same ranged timing and MainA-percent formula as AArrow.
	/// </summary>
	private IEnumerator AFireball(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/FlamePriestess/Fireball", typeof(GameObject)), EffectSpawnTransform.position, Quaternion.identity);	
		yield return new WaitForSeconds(0.3f);
		CombatManager.DamageMonster(Hero.iPartyID, Hero.MainA[Hero.iMainAttackLevel]*0.01f*Hero.iDamage, false);
		EventHandler.TriggerPlayEffect("ImpactFlare", -1);
	}
	#endregion
	
	#region Scorch
	/// <summary>
	/// Self buff: crit chance from StrongA and crit amount from StrongB, both given to the caster
	/// only, for 3 in turn-based mode or 25 in ACTIVE mode.
	/// </summary>
	private void AScorch(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/FlamePriestess/Scorch", typeof(GameObject)), HeroTransforms[Hero.iPartyID].position, Quaternion.identity);
		if(MiscValues.IsZenTurnBased()) {
			PartyBuffManager.GiveBuff(Hero.iPartyID, "BONUSCRTCHANCE", "TURNBASED", 3, Hero.StrongA[Hero.iStrongAttackLevel]);
			PartyBuffManager.GiveBuff(Hero.iPartyID, "BONUSCRTAMNT", "TURNBASED", 3, Hero.StrongB[Hero.iStrongAttackLevel]);
		}
		else {
			PartyBuffManager.GiveBuff(Hero.iPartyID, "BONUSCRTCHANCE", "ACTIVE", 25, Hero.StrongA[Hero.iStrongAttackLevel]);
			PartyBuffManager.GiveBuff(Hero.iPartyID, "BONUSCRTAMNT", "ACTIVE", 25, Hero.StrongB[Hero.iStrongAttackLevel]);
		}
	}
	#endregion
	
	#region Inner Flame
	/// <summary>
	/// Gives the caster a percentage damage buff of UltraA together with a TRANSFORM buff of the
	/// same length; the TRANSFORM buff is what PartyBuffManager.HeroTransformCheck is asked about
	/// in AShout.
	/// </summary>
	private void AInnerFlame(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/FlamePriestess/InnerFlame", typeof(GameObject)), HeroTransforms[Hero.iPartyID].position, Quaternion.identity);	
		if(MiscValues.IsZenTurnBased()) {
			PartyBuffManager.GiveBuff(Hero.iPartyID, "BONUSDMGPERC", "TURNBASED", 3, Hero.UltraA[Hero.iUltraAttackLevel]);
			PartyBuffManager.GiveBuff(Hero.iPartyID, "TRANSFORM", "TURNBASED", 3, 0);
		}
		else {
			PartyBuffManager.GiveBuff(Hero.iPartyID, "BONUSDMGPERC", "ACTIVE", 25, Hero.UltraA[Hero.iUltraAttackLevel]);
			PartyBuffManager.GiveBuff(Hero.iPartyID, "TRANSFORM", "ACTIVE", 25, 0);
		}
	}
	#endregion

	#endregion

	#region FrostWizard Attacks
	
	#region Snowball
	/// <summary>
	/// Same ranged timing and MainA-percent formula as AArrow.
	/// </summary>
	private IEnumerator ASnowball(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/FrostWizard/Snowball", typeof(GameObject)), EffectSpawnTransform.position, Quaternion.identity);	
		yield return new WaitForSeconds(0.3f);
		CombatManager.DamageMonster(Hero.iPartyID, Hero.MainA[Hero.iMainAttackLevel]*0.01f*Hero.iDamage, false);
		EventHandler.TriggerPlayEffect("ImpactFlare", -1);
	}
	#endregion
	
	#region Flash Freeze
	/// <summary>
	/// The freeze is applied before the damage, so it is already in place when DamageMonster runs.
	/// Its damage is flat StrongA, with true passed as the last argument to DamageMonster.
	/// </summary>
	private void AFlashFreeze(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/FrostWizard/FlashFreeze", typeof(GameObject)), MonsterPlatformTransform.position, Quaternion.identity);
		// Only turn-based mode with a roll below 20 (a 20 percent chance, since Range(0, 100)
		// yields 0 to 99) takes the first branch. Every other case, including the other 80 percent
		// of turn-based casts, falls to the ACTIVE freeze of length 3.
		if(MiscValues.IsZenTurnBased() && UnityEngine.Random.Range(0, 100) < 20) {
			MonsterBuffManager.GiveBuff("STUNFREEZE", "TURNBASED", 1, 5);
		}
		else {
			MonsterBuffManager.GiveBuff("STUNFREEZE", "ACTIVE", 3, 0);
		}
		CombatManager.DamageMonster(Hero.iPartyID, Hero.StrongA[Hero.iStrongAttackLevel], true);
		EventHandler.TriggerPlayEffect("ImpactFlare", -1);
	}

	#endregion
	
	#region Ice Comet
	/// <summary>
	/// Ranged ultra: after 0.3 s deals flat UltraA damage, then freezes the monster for 1 in
	/// turn-based mode or 5 in ACTIVE mode, with a big flare and camera shake.
	/// </summary>
	private IEnumerator AIceComet(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/FrostWizard/IceComet", typeof(GameObject)), EffectSpawnTransform.position, Quaternion.identity);	
		yield return new WaitForSeconds(0.3f);
		CombatManager.DamageMonster(Hero.iPartyID, Hero.UltraA[Hero.iUltraAttackLevel], false);
		if(MiscValues.IsZenTurnBased()) {
			MonsterBuffManager.GiveBuff("STUNFREEZE", "TURNBASED", 1, 5);
		}
		else {
			MonsterBuffManager.GiveBuff("STUNFREEZE", "ACTIVE", 5, 5);
		}
		EventHandler.TriggerPlayEffect("ImpactFlareBig", -1);
		EventHandler.TriggerCameraShake(2f, 2, .2f);
	}
	#endregion

	#endregion

	#region StormJarl Attacks
	
	#region Smash
	/// <summary>
	/// Melee lunge with MainA-percent damage, using the same timing as the Swordmaster lunges.
	/// </summary>
	private IEnumerator ASmash(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/StormJarl/Smash", typeof(GameObject)), MonsterPlatformTransform.position, Quaternion.identity);
		EventHandler.TriggerPlayEffect("ImpactFlare", -1);
		CombatManager.DamageMonster(Hero.iPartyID, Hero.MainA[Hero.iMainAttackLevel]*0.01f*Hero.iDamage, false);
		Vector3 vHeroHomePosition = HeroTransforms[Hero.iPartyID].localPosition;
		HeroTransforms[Hero.iPartyID].position = MonsterPlatformTransform.position - Vector3.right*2f;
		yield return new WaitForSeconds(0.2f);
		HeroTransforms[Hero.iPartyID].localPosition = vHeroHomePosition;
	}
	#endregion

	#region Static Charge
	/// <summary>
	/// Gives the monster SELFHURTDMG with the StrongA value, for 2 in turn-based mode or 20 in
	/// ACTIVE mode; it deals no damage itself.
	/// </summary>
	private void AStaticCharge(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/StormJarl/StaticCharge", typeof(GameObject)), EffectSpawnTransform.position, Quaternion.identity);
		if(MiscValues.IsZenTurnBased()) {
			MonsterBuffManager.GiveBuff("SELFHURTDMG", "TURNBASED", 2, Hero.StrongA[Hero.iStrongAttackLevel]);
		}
		else {
			MonsterBuffManager.GiveBuff("SELFHURTDMG", "ACTIVE", 20, Hero.StrongA[Hero.iStrongAttackLevel]);
		}
	}
	#endregion

	#region Storm Strike
	/// <summary>
	/// Longest ranged wait in this group (0.5 s) before the shake, flare and flat UltraA damage.
	/// </summary>
	private IEnumerator AStormStrike(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/StormJarl/StormStrike", typeof(GameObject)), EffectSpawnTransform.position, Quaternion.identity);
		yield return new WaitForSeconds(0.5f);
		EventHandler.TriggerCameraShake(2f, 2, 0.2f);
		EventHandler.TriggerPlayEffect("ImpactFlareBig", -1);
		CombatManager.DamageMonster(Hero.iPartyID, Hero.UltraA[Hero.iUltraAttackLevel], false);
	}
	#endregion
	
	#endregion

	#region FieldCaptain Attacks

	#region Pierce
	/// <summary>
	/// Melee lunge with MainA-percent damage, using the same timing as the other lunges.
	/// </summary>
	private IEnumerator APierce(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/FieldCaptain/Pierce", typeof(GameObject)), MonsterPlatformTransform.position, Quaternion.identity);
		EventHandler.TriggerPlayEffect("ImpactFlare", -1);
		CombatManager.DamageMonster(Hero.iPartyID, Hero.MainA[Hero.iMainAttackLevel]*0.01f*Hero.iDamage, false);
		Vector3 vHeroHomePosition = HeroTransforms[Hero.iPartyID].localPosition;
		HeroTransforms[Hero.iPartyID].position = MonsterPlatformTransform.position - Vector3.right*2f;
		yield return new WaitForSeconds(0.2f);
		HeroTransforms[Hero.iPartyID].localPosition = vHeroHomePosition;
	}
	#endregion
	
	#region Fortify
	/// <summary>
	/// Party armor buff of StrongA with -1 as the party ID. Unlike most buffs here, its length
	/// comes from the hero data: StrongBTB in turn-based mode and StrongB in ACTIVE mode.
	/// </summary>
	private void AFortify(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/FieldCaptain/Fortify", typeof(GameObject)), HeroTransforms[Hero.iPartyID].position, Quaternion.identity);
		if(MiscValues.IsZenTurnBased()) {
			PartyBuffManager.GiveBuff(-1, "BONUSARMOR", "TURNBASED", Hero.StrongBTB[Hero.iStrongAttackLevel], Hero.StrongA[Hero.iStrongAttackLevel]);
		}
		else {
			PartyBuffManager.GiveBuff(-1, "BONUSARMOR", "ACTIVE", Hero.StrongB[Hero.iStrongAttackLevel], Hero.StrongA[Hero.iStrongAttackLevel]);
		}
	}
	#endregion
	
	#region Rally
	/// <summary>
	/// Gives a BONUSHP buff of UltraA with -1 as the party ID, then spawns a RallyEffect on each
	/// occupied slot, in the same way as APatronage.
	/// </summary>
	private void ARally(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/FieldCaptain/Rally", typeof(GameObject)), HeroTransforms[Hero.iPartyID].position, Quaternion.identity);
		if(MiscValues.IsZenTurnBased()) {
			PartyBuffManager.GiveBuff(-1, "BONUSHP", "TURNBASED", 2, Hero.UltraA[Hero.iUltraAttackLevel]);
		}
		else {
			PartyBuffManager.GiveBuff(-1, "BONUSHP", "ACTIVE", 15, Hero.UltraA[Hero.iUltraAttackLevel]);
		}
		for(int i = 0; i < 3; i++) {
			if(HeroObjects[i] != null) {
				Instantiate((GameObject)Resources.Load("Attacks/Hero/FieldCaptain/RallyEffect", typeof(GameObject)), HeroTransforms[i].position, Quaternion.identity);
			}
		}
		
	}
	#endregion
	#endregion
	
	#region MountainKing Attacks
	
	#region Pickaxe
	/// <summary>
	/// Melee lunge with MainA-percent damage, using the same timing as the other lunges.
	/// </summary>
	private IEnumerator APickaxe(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/MountainKing/Pickaxe", typeof(GameObject)), MonsterPlatformTransform.position, Quaternion.identity);
		EventHandler.TriggerPlayEffect("ImpactFlare", -1);
		CombatManager.DamageMonster(Hero.iPartyID, Hero.MainA[Hero.iMainAttackLevel]*0.01f*Hero.iDamage, false);
		Vector3 vHeroHomePosition = HeroTransforms[Hero.iPartyID].localPosition;
		HeroTransforms[Hero.iPartyID].position = MonsterPlatformTransform.position - Vector3.right*2f;
		yield return new WaitForSeconds(0.2f);
		HeroTransforms[Hero.iPartyID].localPosition = vHeroHomePosition;
	}
	#endregion
	
	#region Tremor
	/// <summary>
	/// Instant flat StrongA hit on the monster. It is used both as the Tremor attack and as the
	/// follow-up hit from AQuake.
	/// </summary>
	private void ATremor(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/MountainKing/Tremor", typeof(GameObject)), MonsterPlatformTransform.position, Quaternion.identity);
		EventHandler.TriggerPlayEffect("ImpactFlare", -1);
		CombatManager.DamageMonster(Hero.iPartyID, Hero.StrongA[Hero.iStrongAttackLevel], false);
	}
	#endregion
	
	#region Quake
	/// <summary>
	/// Shakes the camera at once, deals flat UltraA after 0.35 s, then may chain a Tremor.
	/// </summary>
	private IEnumerator AQuake(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/MountainKing/Quake", typeof(GameObject)), EffectSpawnTransform.position, Quaternion.identity);
		EventHandler.TriggerCameraShake(2f, 2, .2f);
		yield return new WaitForSeconds(0.35f);
		CombatManager.DamageMonster(Hero.iPartyID, Hero.UltraA[Hero.iUltraAttackLevel], false);
		EventHandler.TriggerPlayEffect("ImpactFlareBig", -1);
		// The extra Tremor needs both a roll under UltraB (UltraB 30 is a 30 percent chance) and a
		// strong-attack level above 0; ATremor then uses StrongA at that level.
		if(UnityEngine.Random.Range(0, 100) < Hero.UltraB[Hero.iUltraAttackLevel] && Hero.iStrongAttackLevel > 0) {
			ATremor(Hero);
		}
	}
	#endregion
	#endregion
	
	#region High Oracle Attacks

	#region Bolt
	/// <summary>
	/// Same ranged timing and MainA-percent formula as AArrow.
	/// </summary>
	private IEnumerator ABolt(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/HighOracle/Bolt", typeof(GameObject)), EffectSpawnTransform.position, Quaternion.identity);
		yield return new WaitForSeconds(0.3f);
		CombatManager.DamageMonster(Hero.iPartyID, Hero.MainA[Hero.iMainAttackLevel]*0.01f*Hero.iDamage, false);
		EventHandler.TriggerPlayEffect("ImpactFlare", -1);
	}
	#endregion
	
	#region Flash
	/// <summary>
	/// Instant hit for plain iDamage that also lowers the monster's accuracy by StrongA, for 2 in
	/// turn-based mode or 10 in ACTIVE mode.
	/// </summary>
	private void AFlash(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/HighOracle/Flash", typeof(GameObject)), MonsterPlatformTransform.position, Quaternion.identity);
		CombatManager.DamageMonster(Hero.iPartyID, Hero.iDamage, false);
		if(MiscValues.IsZenTurnBased()) {
			MonsterBuffManager.GiveBuff("BONUSACC", "TURNBASED", 2, -Hero.StrongA[Hero.iStrongAttackLevel]);
		}
		else {
			MonsterBuffManager.GiveBuff("BONUSACC", "ACTIVE", 10, -Hero.StrongA[Hero.iStrongAttackLevel]);
		}
		EventHandler.TriggerPlayEffect("ImpactFlare", -1);
	}
	#endregion
	
	#region Prophecy
	/// <summary>
	/// Deals no damage; it passes UltraA to MonsterManager.ModifyMonsterGoldReward and spawns its
	/// effect at the caster.
	/// </summary>
	private void AProphecy(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/HighOracle/Prophecy", typeof(GameObject)), HeroTransforms[Hero.iPartyID].position, Quaternion.identity);
		MonsterManager.ModifyMonsterGoldReward(Hero.UltraA[Hero.iUltraAttackLevel]);
	}
	#endregion
	#endregion
	
	#region Noble Assassin Attacks

	#region Cut
	/// <summary>
	/// Melee lunge with MainA-percent damage, using the same timing as the other lunges.
	/// </summary>
	private IEnumerator ACut(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/NobleAssassin/Cut", typeof(GameObject)), MonsterPlatformTransform.position, Quaternion.identity);
		EventHandler.TriggerPlayEffect("ImpactFlare", -1);
		CombatManager.DamageMonster(Hero.iPartyID, Hero.MainA[Hero.iMainAttackLevel]*0.01f*Hero.iDamage, false);
		Vector3 vHeroHomePosition = HeroTransforms[Hero.iPartyID].localPosition;
		HeroTransforms[Hero.iPartyID].position = MonsterPlatformTransform.position - Vector3.right*2f;
		yield return new WaitForSeconds(0.2f);
		HeroTransforms[Hero.iPartyID].localPosition = vHeroHomePosition;
	}
	#endregion
	
	#region Smokebomb
	/// <summary>
	/// Self-only DMGBLOCK buff with value StrongA, for 2 in turn-based mode or 15 in ACTIVE mode.
	/// </summary>
	private void ASmokebomb(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/NobleAssassin/Smokebomb", typeof(GameObject)), HeroTransforms[Hero.iPartyID].position, Quaternion.identity);
		if(MiscValues.IsZenTurnBased()) {
			PartyBuffManager.GiveBuff(Hero.iPartyID, "DMGBLOCK", "TURNBASED", 2, Hero.StrongA[Hero.iStrongAttackLevel]);
		}
		else {
			PartyBuffManager.GiveBuff(Hero.iPartyID, "DMGBLOCK", "ACTIVE", 15, Hero.StrongA[Hero.iStrongAttackLevel]);
		}
	}
	#endregion
	
	#region Backstab
	/// <summary>
	/// Damage is 30 plus UltraA percent of the monster's current HP, read at the moment of the hit:
	/// UltraA 10 and 2000 HP give 30 + 0.01 × 10 × 2000 = 230.
	/// </summary>
	private IEnumerator ABackstab(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/NobleAssassin/Backstab", typeof(GameObject)), MonsterPlatformTransform.position, Quaternion.identity);
		EventHandler.TriggerPlayEffect("ImpactFlareBig", -1);
		CombatManager.DamageMonster(Hero.iPartyID, 30+0.01f*Hero.UltraA[Hero.iUltraAttackLevel]*MonsterManager.GetCurrentMonster().iCurrentHP, false);
		Vector3 vHeroHomePosition = HeroTransforms[Hero.iPartyID].localPosition;
		// Unlike the other lunges, the marker goes 1.5 units to the right of the monster, behind
		// it.
		HeroTransforms[Hero.iPartyID].position = MonsterPlatformTransform.position + Vector3.right*1.5f;
		// Negating the x scale mirrors the marker and its hero so they face back toward the
		// monster; the second negation below undoes it, so both must run as a pair.
		HeroTransforms[Hero.iPartyID].localScale = new Vector3(HeroTransforms[Hero.iPartyID].localScale.x*-1, HeroTransforms[Hero.iPartyID].localScale.y, HeroTransforms[Hero.iPartyID].localScale.z);
		yield return new WaitForSeconds(0.2f);
		HeroTransforms[Hero.iPartyID].localPosition = vHeroHomePosition;
		HeroTransforms[Hero.iPartyID].localScale = new Vector3(HeroTransforms[Hero.iPartyID].localScale.x*-1, HeroTransforms[Hero.iPartyID].localScale.y, HeroTransforms[Hero.iPartyID].localScale.z);

	}
	#endregion
	#endregion
	
	#region Songbird Attacks

	#region Strum
	/// <summary>
	/// Same ranged timing and MainA-percent formula as AArrow.
	/// </summary>
	private IEnumerator AStrum(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/Songbird/Strum", typeof(GameObject)), EffectSpawnTransform.position, Quaternion.identity);
		yield return new WaitForSeconds(0.3f);
		CombatManager.DamageMonster(Hero.iPartyID, Hero.MainA[Hero.iMainAttackLevel]*0.01f*Hero.iDamage, false);
		EventHandler.TriggerPlayEffect("ImpactFlare", -1);
	}
	#endregion
	
	#region Lullaby
	/// <summary>
	/// The effect spawns at the caster and waits 0.3 s. Turn-based mode then lowers the monster's
	/// damage by StrongATB for 2; ACTIVE mode applies STUNSLEEP of length StrongA three times, 0.3
	/// s apart.
	/// </summary>
	private IEnumerator ALullaby(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/Songbird/Lullaby", typeof(GameObject)), HeroTransforms[Hero.iPartyID].position, Quaternion.identity);
		yield return new WaitForSeconds(0.3f);
		
		
		if(MiscValues.IsZenTurnBased()) {
			MonsterBuffManager.GiveBuff("BONUSDMG", "TURNBASED", 2, -Hero.StrongATB[Hero.iStrongAttackLevel]);
		}
		else {	
			MonsterBuffManager.GiveBuff("STUNSLEEP", "ACTIVE", Hero.StrongA[Hero.iStrongAttackLevel], 0);
			yield return new WaitForSeconds(0.3f);
			MonsterBuffManager.GiveBuff("STUNSLEEP", "ACTIVE", Hero.StrongA[Hero.iStrongAttackLevel], 0);
			yield return new WaitForSeconds(0.3f);
			MonsterBuffManager.GiveBuff("STUNSLEEP", "ACTIVE", Hero.StrongA[Hero.iStrongAttackLevel], 0);
		}
	}
	#endregion
	
	#region Healing Song
	/// <summary>
	/// Heals with the flat UltraA value and -1 as the hero argument, passing true as the first flag
	/// where AHealingWind passes false.
	/// </summary>
	private void AHealingSong(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/Songbird/HealingSong", typeof(GameObject)), HeroTransforms[Hero.iPartyID].position, Quaternion.identity);
		PartyManager.HealHero(Hero.UltraA[Hero.iUltraAttackLevel], -1, true, true, true);
	}
	#endregion

	#endregion

	#region Lord Timber Attacks
	
	#region Slash
	/// <summary>
	/// Melee lunge with MainA-percent damage, using the same timing as the other lunges.
	/// </summary>
	private IEnumerator ASlash(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/LordTimber/Slash", typeof(GameObject)), MonsterPlatformTransform.position, Quaternion.identity);
		EventHandler.TriggerPlayEffect("ImpactFlare", -1);
		CombatManager.DamageMonster(Hero.iPartyID, Hero.MainA[Hero.iMainAttackLevel]*0.01f*Hero.iDamage, false);
		Vector3 vHeroHomePosition = HeroTransforms[Hero.iPartyID].localPosition;
		HeroTransforms[Hero.iPartyID].position = MonsterPlatformTransform.position - Vector3.right*2f;
		yield return new WaitForSeconds(0.2f);
		HeroTransforms[Hero.iPartyID].localPosition = vHeroHomePosition;
	}
	#endregion
	
	#region Shout
	/// <summary>
	/// The stun is added only while PartyBuffManager reports the caster as transformed, as after
	/// ATrueForm, and it uses ACTIVE length 6 in either mode. Damage is flat StrongA, with true
	/// passed to DamageMonster.
	/// </summary>
	private void AShout(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/LordTimber/Shout", typeof(GameObject)), HeroTransforms[Hero.iPartyID].position, Quaternion.identity);
		EventHandler.TriggerCameraShake(2f, 2, .2f);
		if(PartyBuffManager.HeroTransformCheck(Hero.iPartyID)) {
			MonsterBuffManager.GiveBuff("STUN", "ACTIVE", 6, 0);
		}
		CombatManager.DamageMonster(Hero.iPartyID, Hero.StrongA[Hero.iStrongAttackLevel], true);
		EventHandler.TriggerPlayEffect("ImpactFlare", -1);
	}
	#endregion
	
	#region True Form
	/// <summary>
	/// Gives the caster three buffs with the same length: BONUSDMG of UltraA, LIFESTEAL of UltraB
	/// and TRANSFORM, which is the state AShout checks for.
	/// </summary>
	private void ATrueForm(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/LordTimber/TrueForm", typeof(GameObject)), HeroTransforms[Hero.iPartyID].position, Quaternion.identity);
		if(MiscValues.IsZenTurnBased()) {
			PartyBuffManager.GiveBuff(Hero.iPartyID, "BONUSDMG", "TURNBASED", 3, Hero.UltraA[Hero.iUltraAttackLevel]);
			PartyBuffManager.GiveBuff(Hero.iPartyID, "LIFESTEAL", "TURNBASED", 3, Hero.UltraB[Hero.iUltraAttackLevel]);
			PartyBuffManager.GiveBuff(Hero.iPartyID, "TRANSFORM", "TURNBASED", 3, 0);
		}
		else {
			PartyBuffManager.GiveBuff(Hero.iPartyID, "BONUSDMG", "ACTIVE", 25, Hero.UltraA[Hero.iUltraAttackLevel]);
			PartyBuffManager.GiveBuff(Hero.iPartyID, "LIFESTEAL", "ACTIVE", 25, Hero.UltraB[Hero.iUltraAttackLevel]);
			PartyBuffManager.GiveBuff(Hero.iPartyID, "TRANSFORM", "ACTIVE", 25, 0);
		}
	}
	#endregion
	
	#endregion

	#region Northern Empress Attacks

	#region Dagger
	/// <summary>
	/// Same ranged timing and MainA-percent formula as AArrow, with the flare played before the
	/// damage.
	/// </summary>
	private IEnumerator ADagger(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/NorthernEmpress/Dagger", typeof(GameObject)), EffectSpawnTransform.position, Quaternion.identity);
		yield return new WaitForSeconds(0.3f);
		EventHandler.TriggerPlayEffect("ImpactFlare", -1);
		CombatManager.DamageMonster(Hero.iPartyID, Hero.MainA[Hero.iMainAttackLevel]*0.01f*Hero.iDamage, false);
	}
	#endregion
	
	#region Focus
	/// <summary>
	/// Gives BONUSDMG from StrongA and crit chance from StrongB with -1 as the party ID, for 2 in
	/// turn-based mode or 15 in ACTIVE mode; the effect spawns after the buffs.
	/// </summary>
	private void AFocus(HeroTemplate Hero) {
		if(MiscValues.IsZenTurnBased()) {
			PartyBuffManager.GiveBuff(-1, "BONUSDMG", "TURNBASED", 2, Hero.StrongA[Hero.iStrongAttackLevel]);
			PartyBuffManager.GiveBuff(-1, "BONUSCRTCHANCE", "TURNBASED", 2, Hero.StrongB[Hero.iStrongAttackLevel]);
		}
		else {
			PartyBuffManager.GiveBuff(-1, "BONUSDMG", "ACTIVE", 15, Hero.StrongA[Hero.iStrongAttackLevel]);
			PartyBuffManager.GiveBuff(-1, "BONUSCRTCHANCE", "ACTIVE", 15, Hero.StrongB[Hero.iStrongAttackLevel]);
		}
		Instantiate((GameObject)Resources.Load("Attacks/Hero/NorthernEmpress/Focus", typeof(GameObject)), EffectSpawnTransform.position, Quaternion.identity);
	}
	#endregion
	
	#region Charm
	/// <summary>
	/// Same length rules as AEasyPrey: a random 1 to UltraATB count in turn-based mode, or UltraA
	/// in ACTIVE mode, applied as STUNCHARM.
	/// </summary>
	private void ACharm(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/NorthernEmpress/Charm", typeof(GameObject)), MonsterPlatformTransform.position, Quaternion.identity);
		if(MiscValues.IsZenTurnBased()) {
			MonsterBuffManager.GiveBuff("STUNCHARM", "TURNBASED", UnityEngine.Random.Range(1, Hero.UltraATB[Hero.iUltraAttackLevel]+1), 0);
		}
		else {
			MonsterBuffManager.GiveBuff("STUNCHARM", "ACTIVE", Hero.UltraA[Hero.iUltraAttackLevel], 0);
		}
	}
	#endregion

	#endregion

	#region Royal Shaman Attacks

	#region Leaf Cut
	/// <summary>
	/// Same ranged timing and MainA-percent formula as AArrow.
	/// </summary>
	private IEnumerator ALeafCut(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/RoyalShaman/LeafCut", typeof(GameObject)), EffectSpawnTransform.position, Quaternion.identity);
		yield return new WaitForSeconds(0.3f);
		CombatManager.DamageMonster(Hero.iPartyID, Hero.MainA[Hero.iMainAttackLevel]*0.01f*Hero.iDamage, false);
		EventHandler.TriggerPlayEffect("ImpactFlare", -1);
	}
	#endregion
	
	#region Nature's Cloak
	/// <summary>
	/// Lowers the monster's accuracy by StrongA, for 2 in turn-based mode or 12 in ACTIVE mode,
	/// without dealing damage.
	/// </summary>
	private void ANaturesCloak(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/RoyalShaman/NaturesCloak", typeof(GameObject)), EffectSpawnTransform.position, Quaternion.identity);
		if(MiscValues.IsZenTurnBased()) {
			MonsterBuffManager.GiveBuff("BONUSACC", "TURNBASED", 2, -Hero.StrongA[Hero.iStrongAttackLevel]);
		}
		else {
			MonsterBuffManager.GiveBuff("BONUSACC", "ACTIVE", 12, -Hero.StrongA[Hero.iStrongAttackLevel]);
		}
	}
	#endregion
	
	#region Healing Wind
	/// <summary>
	/// Waits 0.6 s after the effect, then heals with UltraA and -1 as the hero argument, in the
	/// same way as AHealingSong but with false as the first flag.
	/// </summary>
	private IEnumerator AHealingWind(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/RoyalShaman/HealingWind", typeof(GameObject)), EffectSpawnTransform.position, Quaternion.identity);
		yield return new WaitForSeconds(0.6f);
		PartyManager.HealHero(Hero.UltraA[Hero.iUltraAttackLevel], -1, false, true, true);
	}
	#endregion

	#endregion
	
	#region Santa Claus Attacks

	#region Gift Exchange
	/// <summary>
	/// Same ranged timing and MainA-percent formula as AArrow.
	/// </summary>
	private IEnumerator AGiftExchange(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/SantaClaus/GiftExchange", typeof(GameObject)), EffectSpawnTransform.position, Quaternion.identity);
		yield return new WaitForSeconds(0.3f);
		CombatManager.DamageMonster(Hero.iPartyID, Hero.MainA[Hero.iMainAttackLevel]*0.01f*Hero.iDamage, false);
		EventHandler.TriggerPlayEffect("ImpactFlare", -1);
	}
	#endregion
	
	#region Tree Assault
	/// <summary>
	/// Instant flat StrongA hit with camera shake, spawned on the monster platform.
	/// </summary>
	private void ATreeAssault(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/SantaClaus/TreeAssault", typeof(GameObject)), MonsterPlatformTransform.position, Quaternion.identity);
		EventHandler.TriggerCameraShake(2f, 2, .2f);
		CombatManager.DamageMonster(Hero.iPartyID, Hero.StrongA[Hero.iStrongAttackLevel], false);
		EventHandler.TriggerPlayEffect("ImpactFlare", -1);
	}
	#endregion
	
	#region Naughty Or Nice
	/// <summary>
	/// A coin flip on Range(0, 100) &lt; 50 picks one of two outcomes, each revealed after a 1 s
	/// wait.
	/// </summary>
	private IEnumerator ANaughtyOrNice(HeroTemplate Hero) {
		if(UnityEngine.Random.Range(0, 100) < 50) {
			Instantiate((GameObject)Resources.Load("Attacks/Hero/SantaClaus/Naughty", typeof(GameObject)), MonsterPlatformTransform.position, Quaternion.identity);
			yield return new WaitForSeconds(1);
			// Four hits of UltraA / 4, 0.05 s apart. The cast to int truncates each quarter, so
			// UltraA 103 gives 25 per hit and 100 in total, not 103.
			CombatManager.DamageMonster(Hero.iPartyID, (int)(Hero.UltraA[Hero.iUltraAttackLevel]/4f), false);
			EventHandler.TriggerPlayEffect("ImpactFlareBig", -1);
			yield return new WaitForSeconds(0.05f);
			CombatManager.DamageMonster(Hero.iPartyID, (int)(Hero.UltraA[Hero.iUltraAttackLevel]/4f), false);
			EventHandler.TriggerPlayEffect("ImpactFlareBig", -1);
			yield return new WaitForSeconds(0.05f);
			CombatManager.DamageMonster(Hero.iPartyID, (int)(Hero.UltraA[Hero.iUltraAttackLevel]/4f), false);
			EventHandler.TriggerPlayEffect("ImpactFlareBig", -1);
			yield return new WaitForSeconds(0.05f);
			CombatManager.DamageMonster(Hero.iPartyID, (int)(Hero.UltraA[Hero.iUltraAttackLevel]/4f), false);
			EventHandler.TriggerPlayEffect("ImpactFlareBig", -1);
		}
		else {
			// The other outcome heals the monster by UltraB and deals no damage.
			Instantiate((GameObject)Resources.Load("Attacks/Hero/SantaClaus/Nice", typeof(GameObject)), MonsterPlatformTransform.position, Quaternion.identity);
			yield return new WaitForSeconds(1);
			MonsterManager.HealMonster(Hero.UltraB[Hero.iUltraAttackLevel], false, true);
		}
	}
	#endregion
	
	#endregion
	
	#region FrostySnowman Attacks

	#region Coal Toss
	/// <summary>
	/// Same ranged timing and MainA-percent formula as AArrow.
	/// </summary>
	private IEnumerator ACoalToss(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/FrostySnowman/CoalToss", typeof(GameObject)), EffectSpawnTransform.position, Quaternion.identity);
		yield return new WaitForSeconds(0.3f);
		CombatManager.DamageMonster(Hero.iPartyID, Hero.MainA[Hero.iMainAttackLevel]*0.01f*Hero.iDamage, false);
		EventHandler.TriggerPlayEffect("ImpactFlare", -1);
	}
	#endregion
	
	#region Spit Carrot
	/// <summary>
	/// Gives the short 0.25 crit buffs first, then deals one StrongA-percent hit, so the buffs are
	/// in place at that DamageMonster call, as in AQuickfire's second hit.
	/// </summary>
	private IEnumerator ASpitCarrot(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/FrostySnowman/SpitCarrot", typeof(GameObject)), EffectSpawnTransform.position, Quaternion.identity);
		yield return new WaitForSeconds(0.2f);
		PartyBuffManager.GiveBuff(Hero.iPartyID, "BONUSCRTCHANCE", "ACTIVE", 0.25f, 50);
		PartyBuffManager.GiveBuff(Hero.iPartyID, "BONUSCRTAMNT", "ACTIVE", 0.25f, 50);
		CombatManager.DamageMonster(Hero.iPartyID, Hero.StrongA[Hero.iStrongAttackLevel]*0.01f*Hero.iDamage, false);
		EventHandler.TriggerPlayEffect("ImpactFlare", -1);
	}
	#endregion
	
	#region Tasty Cocoa
	/// <summary>
	/// Always uses the ACTIVE STUNCHARM with length UltraA; unlike ACharm there is no turn-based
	/// branch.
	/// </summary>
	private void ATastyCocoa(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/FrostySnowman/TastyCocoa", typeof(GameObject)), MonsterPlatformTransform.position - Vector3.right*2f, Quaternion.identity);	
		MonsterBuffManager.GiveBuff("STUNCHARM", "ACTIVE", Hero.UltraA[Hero.iUltraAttackLevel], 0);
	}
	#endregion
	#endregion
	
	#region PopeVocabulary Attacks
	
	#region Pew
	/// <summary>
	/// Same MainA-percent formula as AArrow with a shorter 0.2 s wait.
	/// </summary>
	private IEnumerator APew(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/PopeVocabulary/Pew", typeof(GameObject)), EffectSpawnTransform.position, Quaternion.identity);
		yield return new WaitForSeconds(0.2f);
		CombatManager.DamageMonster(Hero.iPartyID, Hero.MainA[Hero.iMainAttackLevel]*0.01f*Hero.iDamage, false);
		EventHandler.TriggerPlayEffect("ImpactFlare", -1);
	}
	#endregion
	
	#region Papal Power
	/// <summary>
	/// Gives BONUSDMG of StrongA with -1 as the party ID, in ACTIVE mode only.
	/// </summary>
	private void APapalPower(HeroTemplate Hero) {
		Instantiate((GameObject)Resources.Load("Attacks/Hero/PopeVocabulary/PapalPower", typeof(GameObject)), HeroTransforms[Hero.iPartyID].position, Quaternion.identity);
		PartyBuffManager.GiveBuff(-1, "BONUSDMG", "ACTIVE", 10, Hero.StrongA[Hero.iStrongAttackLevel]);
	}
	#endregion
	
	#region Divine Intervention
	/// <summary>
	/// Deals UltraA percent of the monster's current HP, then after 4 s heals the monster by half
	/// of that, truncated. UltraA 20 and 1000 HP give 200 damage and a later heal of 100.
	/// </summary>
	private IEnumerator ADivineIntervention(HeroTemplate Hero) {
		yield return new WaitForSeconds(0.1f);
		Instantiate((GameObject)Resources.Load("Attacks/Hero/PopeVocabulary/DivineIntervention", typeof(GameObject)), MonsterPlatformTransform.position, Quaternion.identity);
		// The damage is stored in a local so the later heal uses the amount computed here, not the
		// monster's HP four seconds on.
		float fDMGDealt = 0.01f*Hero.UltraA[Hero.iUltraAttackLevel]*MonsterManager.GetCurrentMonster().iCurrentHP;
		CombatManager.DamageMonster(Hero.iPartyID, fDMGDealt, false);
		yield return new WaitForSeconds(4.0f);
		Instantiate((GameObject)Resources.Load("Attacks/Hero/PopeVocabulary/DivineInterventionDestroy", typeof(GameObject)), MonsterPlatformTransform.position + Vector3.up, Quaternion.identity);
		MonsterManager.HealMonster((int)(fDMGDealt*0.5f), false, false);
	}
	#endregion 
	#endregion
	
	
	/// <summary>
	/// Plays a clip on this object's AudioSource at the saved volume times fVolumeModifier. Pitch
	/// is reset to 1 first so a previous random pitch does not carry over; a nonzero fPitch then
	/// picks a pitch between 1 - fPitch and 1 + fPitch, e.g. 0.1 gives 0.9 to 1.1.
	/// </summary>
	void PlaySound(AudioClip Clip, float fVolumeModifier, float fPitch) {
		audio.volume = SaveData.fAudioVolume*fVolumeModifier;
		audio.pitch = 1;
		if(fPitch != 0) {
			audio.pitch = UnityEngine.Random.Range(1-fPitch, 1+fPitch);
		}
		audio.PlayOneShot(Clip);
	}
}
