/*
 * Runs an upgrade shop for a pistol and a rifle, each with fire rate, damage and reload upgrades
 * of five levels. Levels and the point balance live in PlayerPrefs, and Start seeds them on the
 * first run. LoadUpgrades turns each saved level into a fill sprite, a shown price and a static
 * index into that upgrade's price table. PurchaseUpgrade charges the price at that index for the
 * weapon chosen by selectedWeapon, then raises the level and moves the index on. nextWeapon and
 * previousWeapon change selectedWeapon and show the matching panel from weaponsPanels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CoverShooter;

public class WeaponUpgrades : MonoBehaviour
{
    /// <summary>
    /// Price per level, indexed by the current level 0 to 4; the pistol and rifle tables hold the
    /// same numbers but are read separately.
    /// </summary>
    int[] pistolFireRatePrices = { 200, 400, 1000, 1200, 1500 };
    int[] pistolDamagePrices = { 300, 500, 1000, 1500, 2000 };
    int[] pistolReloadPrices = { 250, 500, 700, 1000, 1300 };

    int[] rifleFireRatePrices = { 200, 400, 1000, 1200, 1500 };
    int[] rifleDamagePrices = { 300, 500, 1000, 1500, 2000 };
    int[] rifleReloadPrices = { 250, 500, 700, 1000, 1300 };

    /// <summary>
    /// 1 selects the pistol and 2 the rifle in PurchaseUpgrade; it also indexes weaponsPanels.
    /// </summary>
    int selectedWeapon;

    /// <summary>
    /// Static, so the current price index is shared by all instances; LoadUpgrades sets it from the
    /// saved level and PurchaseUpgrade advances it.
    /// </summary>
    static int pistolFireRatePriceIndex;
    static int pistolDamagePriceIndex;
    static int pistolReloadPriceIndex;
    static int rifleFireRatePriceIndex;
    static int rifleDamagePriceIndex;
    static int rifleReloadPriceIndex;

    [Space(2)]
    [Header("Upgrades Bar")]
    public GameObject pistol_Firerate;
    public GameObject pistol_Damage;
    public GameObject pistol_Reload;
    [Space(3)]
    public GameObject rifle_Firerate;
    public GameObject rifle_Damage;
    public GameObject rifle_Reload;

    [Space(2)]
    [Header("Upgrades Text")]
    public Text pistol_FirerateText;
    public Text pistol_DamageText;
    public Text pistol_ReloadText;
    [Space(3)]
    public Text rifle_FirerateText;
    public Text rifle_DamageText;
    public Text rifle_ReloadText;

    [Space(4)]
    public Text playerPointText;
    [Space(2)]
    public List<GameObject> weaponsPanels;

    [Space(4)]
    [Header("FillUp Sprites")]
    public List<Sprite> fillSprites;
    // Start is called before the first frame update
    void Start()
    {
        // Only the first opening sets the points to 9000 and every level to 0, so progress survives
        // reopening the shop.
        if (!PlayerPrefs.HasKey("totalPlayersPoint"))
        {
            PlayerPrefs.SetInt("totalPlayersPoint", 9000);
            // Every level starts at 0, so each upgrade first shows the first price in its table.
            PlayerPrefs.SetInt("pistolFireRateStatus", 0);
            PlayerPrefs.SetInt("pistolDamageStatus", 0);
            PlayerPrefs.SetInt("pistolReloadStatus", 0);

            PlayerPrefs.SetInt("rifleFireRateStatus", 0);
            PlayerPrefs.SetInt("rifleDamageStatus", 0);
            PlayerPrefs.SetInt("rifleReloadStatus", 0);
        }

        // Starts on the pistol; the loading below does not depend on it.
        selectedWeapon = 1;
        LoadUpgrades();
        // The label is built from the saved points in the same form that PurchaseUpgrade later
        // rewrites.
        playerPointText.text = "available   points  : " + PlayerPrefs.GetInt("totalPlayersPoint");
    }

    /// <summary>
    /// Each loop looks for the i equal to the saved level: a pistol fire rate level of 2 shows
    /// fillSprites[2] and the price 1000, and sets the index to 2. A level of 5 matches no i, so
    /// that bar, text and index keep what they had.
    /// </summary>
    void LoadUpgrades()
    {
        for (int i = 0; i < 5; i++)
        {
            if (i == PlayerPrefs.GetInt("pistolFireRateStatus"))
            {
                pistol_Firerate.GetComponent<Image>().sprite = fillSprites[i];
                pistol_FirerateText.text = "" + pistolFireRatePrices[i];
                // i is below 5 throughout the loop, so the index is set whenever a level matches.
                if (i < 5)
                    pistolFireRatePriceIndex = i;
                break;
            }
        }
        for (int i = 0; i < 5; i++)
        {
            if (i == PlayerPrefs.GetInt("pistolDamageStatus"))
            {
                pistol_Damage.GetComponent<Image>().sprite = fillSprites[i];
                pistol_DamageText.text = "" + pistolDamagePrices[i];
                if (i < 5)
                    pistolDamagePriceIndex = i;
                break;
            }
        }
        for (int i = 0; i < 5; i++)
        {
            if (i == PlayerPrefs.GetInt("pistolReloadStatus"))
            {
                pistol_Reload.GetComponent<Image>().sprite = fillSprites[i];
                pistol_ReloadText.text = "" + pistolReloadPrices[i];
                if (i < 5)
                    pistolReloadPriceIndex = i;
                break;
            }
        }
        // The three rifle loops repeat the pattern with the rifle keys, bars and price tables.
        for (int i = 0; i < 5; i++)
        {
            if (i == PlayerPrefs.GetInt("rifleFireRateStatus"))
            {
                rifle_Firerate.GetComponent<Image>().sprite = fillSprites[i];
                rifle_FirerateText.text = "" + rifleFireRatePrices[i];
                if (i < 5)
                    rifleFireRatePriceIndex = i;
                break;
            }
        }
        for (int i = 0; i < 5; i++)
        {
            if (i == PlayerPrefs.GetInt("rifleDamageStatus"))
            {
                rifle_Damage.GetComponent<Image>().sprite = fillSprites[i];
                rifle_DamageText.text = "" + rifleDamagePrices[i];
                if (i < 5)
                    rifleDamagePriceIndex = i;
                break;
            }
        }
        for (int i = 0; i < 5; i++)
        {
            if (i == PlayerPrefs.GetInt("rifleReloadStatus"))
            {
                rifle_Reload.GetComponent<Image>().sprite = fillSprites[i];
                rifle_ReloadText.text = "" + rifleReloadPrices[i];
                if (i < 5)
                    rifleReloadPriceIndex = i;
                break;
            }
        }
    }

    /// <summary>
    /// upgradeNo 1, 2 and 3 pick fire rate, damage and reload; any other value, or a selectedWeapon
    /// other than 1 or 2, changes nothing.
    /// </summary>
    public void PurchaseUpgrade(int upgradeNo)
    {
        if (selectedWeapon == 1)//pistol
        {
            if (upgradeNo == 1)
            {
                // The balance must be strictly above the price, so 200 points cannot buy a
                // 200-point upgrade, and level 5 blocks any purchase. For example, 9000 points at
                // level 0 pays 200, leaving 8800; level 1 then shows fillSprites[1] and the price
                // 400.
                if (PlayerPrefs.GetInt("totalPlayersPoint") > pistolFireRatePrices[pistolFireRatePriceIndex] && PlayerPrefs.GetInt("pistolFireRateStatus") < 5)
                {
                    // Points are deducted and the label refreshed before the level rises.
                    PlayerPrefs.SetInt("totalPlayersPoint", PlayerPrefs.GetInt("totalPlayersPoint") - pistolFireRatePrices[pistolFireRatePriceIndex]);
                    playerPointText.text = "available   points  : " + PlayerPrefs.GetInt("totalPlayersPoint");
                    if (PlayerPrefs.GetInt("pistolFireRateStatus") < 5)
                    {
                        PlayerPrefs.SetInt("pistolFireRateStatus", PlayerPrefs.GetInt("pistolFireRateStatus") + 1);
                        // The sprite is read after the new level is saved, so it shows the raised
                        // level.
                        pistol_Firerate.GetComponent<Image>().sprite = fillSprites[PlayerPrefs.GetInt("pistolFireRateStatus")];
                        // Below level 5 the index moves on to the next price; at level 5 the
                        // text is cleared.
                        if(PlayerPrefs.GetInt("pistolFireRateStatus") < 5)
                        {
                            pistolFireRatePriceIndex++;
                            pistol_FirerateText.text = "" + pistolFireRatePrices[pistolFireRatePriceIndex];
                        }
                        else if(PlayerPrefs.GetInt("pistolFireRateStatus") >= 5)
                        {
                            pistol_FirerateText.text = "";
                        }
                    }
                }
            }
            else if (upgradeNo == 2)
            {
                // Damage follows the fire-rate steps: at level 4 with 9000 points it pays 2000,
                // leaving 7000, then level 5 fills the bar with fillSprites[5] and clears the
                // price text.
                if (PlayerPrefs.GetInt("totalPlayersPoint") > pistolDamagePrices[pistolDamagePriceIndex] && PlayerPrefs.GetInt("pistolDamageStatus") < 5)
                {
                    PlayerPrefs.SetInt("totalPlayersPoint", PlayerPrefs.GetInt("totalPlayersPoint") - pistolDamagePrices[pistolDamagePriceIndex]);
                    playerPointText.text = "available   points  : " + PlayerPrefs.GetInt("totalPlayersPoint");
                    if (PlayerPrefs.GetInt("pistolDamageStatus") < 5)
                    {
                        PlayerPrefs.SetInt("pistolDamageStatus", PlayerPrefs.GetInt("pistolDamageStatus") + 1);
                        pistol_Damage.GetComponent<Image>().sprite = fillSprites[PlayerPrefs.GetInt("pistolDamageStatus")];
                        if (PlayerPrefs.GetInt("pistolDamageStatus") < 5)
                        {
                            pistolDamagePriceIndex++;
                            pistol_DamageText.text = "" + pistolDamagePrices[pistolDamagePriceIndex];
                        }
                        else if (PlayerPrefs.GetInt("pistolDamageStatus") >= 5)
                        {
                            pistol_DamageText.text = "";
                        }
                    }
                }
            }
            else if (upgradeNo == 3)
            {
                // Reload uses the same steps with its own key, price table and static index.
                if (PlayerPrefs.GetInt("totalPlayersPoint") > pistolReloadPrices[pistolReloadPriceIndex] && PlayerPrefs.GetInt("pistolReloadStatus") < 5)
                {
                    PlayerPrefs.SetInt("totalPlayersPoint", PlayerPrefs.GetInt("totalPlayersPoint") - pistolReloadPrices[pistolReloadPriceIndex]);
                    playerPointText.text = "available   points  : " + PlayerPrefs.GetInt("totalPlayersPoint");
                    if (PlayerPrefs.GetInt("pistolReloadStatus") < 5)
                    {
                        PlayerPrefs.SetInt("pistolReloadStatus", PlayerPrefs.GetInt("pistolReloadStatus") + 1);
                        pistol_Reload.GetComponent<Image>().sprite = fillSprites[PlayerPrefs.GetInt("pistolReloadStatus")];
                        if (PlayerPrefs.GetInt("pistolReloadStatus") < 5)
                        {
                            pistolReloadPriceIndex++;
                            pistol_ReloadText.text = "" + pistolReloadPrices[pistolReloadPriceIndex];
                        }
                        else if (PlayerPrefs.GetInt("pistolReloadStatus") >= 5)
                        {
                            pistol_ReloadText.text = "";
                        }
                    }
                }
            }
        }
        else if (selectedWeapon == 2)//rifle
        {
            // The rifle branches repeat the three pistol cases against the rifle keys, tables and
            // indices.
            if (upgradeNo == 1)
            {
                // For example, rifle fire rate at level 1 with 350 points fails because 350 is not
                // above the price 400, so nothing is charged or changed.
                if (PlayerPrefs.GetInt("totalPlayersPoint") > rifleFireRatePrices[rifleFireRatePriceIndex] && PlayerPrefs.GetInt("rifleFireRateStatus") < 5)
                {
                    PlayerPrefs.SetInt("totalPlayersPoint", PlayerPrefs.GetInt("totalPlayersPoint") - rifleFireRatePrices[rifleFireRatePriceIndex]);
                    playerPointText.text = "available   points  : " + PlayerPrefs.GetInt("totalPlayersPoint");
                    if (PlayerPrefs.GetInt("rifleFireRateStatus") < 5)
                    {
                        PlayerPrefs.SetInt("rifleFireRateStatus", PlayerPrefs.GetInt("rifleFireRateStatus") + 1);
                        rifle_Firerate.GetComponent<Image>().sprite = fillSprites[PlayerPrefs.GetInt("rifleFireRateStatus")];
                        if (PlayerPrefs.GetInt("rifleFireRateStatus") < 5)
                        {
                            rifleFireRatePriceIndex++;
                            rifle_FirerateText.text = "" + rifleFireRatePrices[rifleFireRatePriceIndex];
                        }
                        else if (PlayerPrefs.GetInt("rifleFireRateStatus") >= 5)
                        {
                            rifle_FirerateText.text = "";
                        }
                    }
                }
            }
            else if (upgradeNo == 2)
            {
                // The index advances only while the new level stays below 5, so it never passes 4
                // and the read from the price table stays in range.
                if (PlayerPrefs.GetInt("totalPlayersPoint") > rifleDamagePrices[rifleDamagePriceIndex] && PlayerPrefs.GetInt("rifleDamageStatus") < 5)
                {
                    PlayerPrefs.SetInt("totalPlayersPoint", PlayerPrefs.GetInt("totalPlayersPoint") - rifleDamagePrices[rifleDamagePriceIndex]);
                    playerPointText.text = "available   points  : " + PlayerPrefs.GetInt("totalPlayersPoint");
                    if (PlayerPrefs.GetInt("rifleDamageStatus") < 5)
                    {
                        PlayerPrefs.SetInt("rifleDamageStatus", PlayerPrefs.GetInt("rifleDamageStatus") + 1);
                        rifle_Damage.GetComponent<Image>().sprite = fillSprites[PlayerPrefs.GetInt("rifleDamageStatus")];
                        if (PlayerPrefs.GetInt("rifleDamageStatus") < 5)
                        {
                            rifleDamagePriceIndex++;
                            rifle_DamageText.text = "" + rifleDamagePrices[rifleDamagePriceIndex];
                        }
                        else if (PlayerPrefs.GetInt("rifleDamageStatus") >= 5)
                        {
                            rifle_DamageText.text = "";
                        }
                    }
                }
            }
            else if (upgradeNo == 3)
            {
                // Rifle reload is the last branch and uses the same strict balance test.
                if (PlayerPrefs.GetInt("totalPlayersPoint") > rifleReloadPrices[rifleReloadPriceIndex] && PlayerPrefs.GetInt("rifleReloadStatus") < 5)
                {
                    PlayerPrefs.SetInt("totalPlayersPoint", PlayerPrefs.GetInt("totalPlayersPoint") - rifleReloadPrices[rifleReloadPriceIndex]);
                    playerPointText.text = "available   points  : " + PlayerPrefs.GetInt("totalPlayersPoint");
                    if (PlayerPrefs.GetInt("rifleReloadStatus") < 5)
                    {
                        PlayerPrefs.SetInt("rifleReloadStatus", PlayerPrefs.GetInt("rifleReloadStatus") + 1);
                        rifle_Reload.GetComponent<Image>().sprite = fillSprites[PlayerPrefs.GetInt("rifleReloadStatus")];
                        if (PlayerPrefs.GetInt("rifleReloadStatus") < 5)
                        {
                            rifleReloadPriceIndex++;
                            rifle_ReloadText.text = "" + rifleReloadPrices[rifleReloadPriceIndex];
                        }
                        else if (PlayerPrefs.GetInt("rifleReloadStatus") >= 5)
                        {
                            // The empty text marks the upgrade as full; no price is shown past
                            // level 5.
                            rifle_ReloadText.text = "";
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Raises selectedWeapon to at most weaponsPanels.Count - 1, then shows only the panel at that
    /// index. The loop starts at 1, so the panel at index 0 is never switched on or off here. With
    /// three panels, selectedWeapon 1 becomes 2 and only panel 2 is shown.
    /// </summary>
    public void nextWeapon()
    {
        if (selectedWeapon < weaponsPanels.Count - 1)
        {
            selectedWeapon++;
        }

        for (int i = 1; i < weaponsPanels.Count; i++)
        {
            if (i == selectedWeapon)
            {
                weaponsPanels[i].SetActive(true);
            }
            else
            {
                weaponsPanels[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Lowers selectedWeapon only when it is at or past the last index, then shows the matching
    /// panel with the same loop as nextWeapon; with three panels, 2 becomes 1.
    /// </summary>
    public void previousWeapon()
    {
        if (selectedWeapon >= weaponsPanels.Count - 1)
        {
            selectedWeapon--;
        }

        for (int i = 1; i < weaponsPanels.Count; i++)
        {
            if (i == selectedWeapon)
            {
                weaponsPanels[i].SetActive(true);
            }
            else
            {
                weaponsPanels[i].SetActive(false);
            }
        }
    }
}
