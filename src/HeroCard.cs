using UnityEngine;

/// <summary>
/// Draws the card of the hero that the menus and platforms point at (ShowHeroCard) until they
/// hide it (HideHeroCard). Present in the menu and in every level scene.
/// </summary>
public class HeroCard : MonoBehaviour
{
	public Texture CardBackground;
	public Texture CardColorables;
	public GUISkin HeroTitle;
	public GUISkin Level;
	public GUISkin Stats;
	public GUISkin Ability;
	public GUISkin AbilityDescription;

	HeroTemplate ShownHero;
	bool bShowing = false;
	bool bShowCurrentHP = false;
	int iCardY;
	Color GreyColor = new Color(40, 40, 40, 255) / 255;
	Color LightColor { get { return (ShownHero.CardColor + Color.white + Color.white) / 3; } }

	void Start()
	{
		EventHandler.ShowHeroCard += ShowHeroCard;
		EventHandler.HideHeroCard += HideHeroCard;
	}

	void OnDestroy()
	{
		EventHandler.ShowHeroCard -= ShowHeroCard;
		EventHandler.HideHeroCard -= HideHeroCard;
	}

	void ShowHeroCard(HeroTemplate Hero, int iYPosition, bool bStartCard, bool bCurrentHP)
	{
		ShownHero = Hero;
		iCardY = iYPosition;
		bShowCurrentHP = bCurrentHP;
		bShowing = true;
	}

	void HideHeroCard()
	{
		bShowing = false;
	}

	void OnGUI()
	{
		if (!bShowing)
			return;

		// Drawn over the screen that asked for the card.
		GUI.depth = -1;
		int CardX = Screen.width / 2 - 156;
		int y = iCardY;

		GUI.color = Color.white;
		GUI.DrawTexture(new Rect(CardX, y, 312, 300), CardBackground, ScaleMode.ScaleAndCrop);
		GUI.color = LightColor;
		GUI.DrawTexture(new Rect(CardX, y, 312, 300), CardColorables, ScaleMode.ScaleAndCrop);

		GUI.color = Color.white;
		GUI.DrawTexture(new Rect(Screen.width / 2 - 48, y - 8, 96, 96), ShownHero.HeroTexture, ScaleMode.ScaleAndCrop);

		GUI.skin = HeroTitle;
		GUI.color = GreyColor;
		GUI.Label(new Rect(Screen.width / 2 - 175, y + 92, 350, 40), ShownHero.HeroName);

		GUI.skin = Level;
		GUI.Label(new Rect(CardX + 16, y + 16, 32, 32), "" + ShownHero.iLevel);

		// In-run heroes show their HP left out of the maximum; menus show the maximum alone.
		string sHP = "" + ShownHero.iMaxHP;
		if (bShowCurrentHP)
			sHP = (ShownHero.iCurrentHP + ShownHero.iBonusHP) + "/" + ShownHero.iMaxHP;

		GUI.skin = Stats;
		GUI.color = Color.white;
		GUI.Label(new Rect(CardX + 212, y + 16, 100, 32), "HP " + sHP);
		GUI.Label(new Rect(CardX + 212, y + 34, 100, 32), "Damage " + ShownHero.iDamage);
		GUI.Label(new Rect(CardX + 212, y + 52, 100, 32), "Mana " + ShownHero.iMana);
		GUI.Label(new Rect(CardX + 212, y + 70, 100, 32), "Armor " + CombatManager.ArmorDamageReductionPercentage(ShownHero.iArmor) + "%");

		// Zen mode plays turn by turn, so abilities that have a turn-based text show it.
		bool bTB = MiscValues.IsZenTurnBased();
		DrawAbility(CardX, y + 135, ShownHero.MainAttack, bTB && ShownHero.MainAttackDescriptionTB != null ? ShownHero.MainAttackDescriptionTB : ShownHero.MainAttackDescription, ShownHero.iMainAttackLevel);
		DrawAbility(CardX, y + 190, ShownHero.StrongAttack, bTB && ShownHero.StrongAttackDescriptionTB != null ? ShownHero.StrongAttackDescriptionTB : ShownHero.StrongAttackDescription, ShownHero.iStrongAttackLevel);
		DrawAbility(CardX, y + 245, ShownHero.UltraAttack, bTB && ShownHero.UltraAttackDescriptionTB != null ? ShownHero.UltraAttackDescriptionTB : ShownHero.UltraAttackDescription, ShownHero.iUltraAttackLevel);
		GUI.color = Color.white;
	}

	void DrawAbility(int CardX, int y, string sName, string sDescription, int iAbilityLevel)
	{
		// An ability still at level 0 is greyed out and marked as locked.
		GUI.color = LightColor;
		if (iAbilityLevel < 1)
		{
			GUI.color = new Color(0.6f, 0.6f, 0.6f, 1f);
			sName += " (Locked)";
		}
		GUI.skin = Ability;
		GUI.Label(new Rect(CardX + 20, y, 280, 24), sName);
		GUI.skin = AbilityDescription;
		GUI.Label(new Rect(CardX + 30, y + 20, 270, 34), HeroLibrary.GetAbilityDescription(ShownHero, sDescription));
	}
}
