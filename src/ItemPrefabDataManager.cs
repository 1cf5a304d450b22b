/*
 * Builds item data from armour sprite sets and, while the player is running, renders icons from
 * that data. generateDataListAuto scans the sprite folder of each request, takes the numbers out
 * of the sprite names, and keeps a number only when every required sprite exists, with GloveArmor
 * exempt from that check. For each kept number it appends female and male ItemPrefabData where
 * missing. processAllPrefabData merges the auto and custom lists, clones the matching
 * blueprint for each entry, fills it and waits for its icon-and-prefab coroutine.
 * generateHandHeldIcons frames each left-hand handheld prefab with the main camera and saves a
 * screenshot through ScreenRecorder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class ItemPrefabDataManager : MonoBehaviour
{
    public ItemPrefabDataReq[] dataReqs;

    public ItemPrefabData[] prefabDataListAuto;
    public ItemPrefabData[] prefabDataListCustom;

    public GameObject blueprints;

    public void generateDataListAuto() {
        H.print("Processing " + dataReqs.Length + " DataReqs...");
        foreach (ItemPrefabDataReq dataReq in dataReqs) {
            dataReq.getSpritesPath();
            // Names are lowercased so the membership test below matches the lowercased prefix and
            // suffix regardless of case.
            List<string> spriteNames = Resources.LoadAll<Sprite>(dataReq.getSpritesPath()).Select(x => x.name.ToLower()).ToList();
            List<int> numbers = extractNumbersFromFiles(spriteNames);

            foreach (int nbr in numbers) {
                if (nbr == 9999)
                    continue;

                // Restores the zero padding that int.Parse dropped: 7 becomes "0007". A number
                // with more than four digits keeps all its digits.
                string numberString = nbr.ToString("0000");
                bool skip = false;
                foreach (ItemPrefabDataReq.SearchReq sreq in dataReq.reqs) {
                    string finalName = sreq.prefix.ToLower() + numberString + sreq.suffix.ToLower();
                    // A GloveArmor number is never skipped here, so its getPrefabData loads may
                    // return null assets.
                    if (!spriteNames.Contains(finalName) && dataReq.type != PrimaryType.GloveArmor)
                    {
                        skip = true;
                        break;
                    }
                }

                if (skip)
                    continue;

                // The number is skipped only when both genders already exist. If only one exists,
                // only the other gender's entry from getPrefabData is added.
                bool maleExists = prefabDataListAuto.FirstOrDefault(x => x.name.Contains(dataReq.type.ToString() + "_" + numberString + "_m")) != null;
                bool femaleExists = prefabDataListAuto.FirstOrDefault(x => x.name.Contains(dataReq.type.ToString() + "_" + numberString + "_f")) != null;
                if (maleExists && femaleExists)
                    continue;
                else
                {
                    H.print("Adding: " + numberString + " for type: " + dataReq.type.ToString());
                    // Arrays cannot grow, so the list is copied, extended and turned back into an
                    // array on every addition.
                    List<ItemPrefabData> filledDataList = prefabDataListAuto.ToList();
                    filledDataList.AddRange(dataReq.getPrefabData(numberString).Where(x => x.gender == ItemPrefabData.Gender.Male ? !maleExists : !femaleExists));
                    prefabDataListAuto = filledDataList.ToArray();
                }
                
            }
        }
        H.print("Done!");
    }

    public IEnumerator generateHandHeldIcons()
    {
        if (!Application.isPlaying)
        {
            throw new Exception("Please start the player first.");
        }

        if (Application.isEditor)
        {
            Application.runInBackground = true;
        }

        List<GameObject> weaponPrefabs = Resources.LoadAll<GameObject>("ItemPrefabs/HandHeld/").ToList();
        // Only prefabs whose names contain "_l_" get icons. The marker is removed from the file
        // name later, so "sword_l_01" is saved as "sword_01".
        weaponPrefabs = weaponPrefabs.Where(x => x.name.Contains("_l_")).ToList();
        H.print("Generating icons for " + weaponPrefabs.Count + " handhelds");
        yield return null;

        foreach (GameObject prefab in weaponPrefabs)
        {
            H.print("Generating icon for " + prefab.name);
            GameObject instance = Instantiate(prefab);
            instance.transform.rotation = Quaternion.identity;
            // Shields stay upright; every other handheld is tilted 35 degrees about Vector3.back
            // before it is framed.
            if (!prefab.name.StartsWith("shield"))
            {
                instance.transform.Rotate(Vector3.back, 35);
            }
            yield return null;

            // Bounds are read after a frame has passed, so they reflect the rotation. Only the
            // first SpriteRenderer in the hierarchy is measured.
            Bounds bounds = instance.GetComponentInChildren<SpriteRenderer>().bounds;
            Camera.main.transform.position = H.putInVectorAtY(bounds.center.y, Camera.main.transform.position);
            Camera.main.transform.position = H.putInVectorAtX(bounds.center.x, Camera.main.transform.position);
            // Adds a margin, then halves the result because orthographicSize is half the visible
            // height. For example, a height of 2 with a margin of 0.1 gives 2.2, and a size of
            // 1.1.
            float heightToFit = bounds.size.y * (camHHOffsetPercentage + 1f);

            Camera.main.orthographicSize = heightToFit * 0.5f;
            yield return null;

            string hhIconName = prefab.name.Replace("_l_", "_");
            yield return StartCoroutine(Camera.main.GetComponent<ScreenRecorder>().saveHandHeldScreenshot(hhIconName));
            Destroy(instance);
            yield return null;
        }
    }

    /// <summary>
    /// Fraction of the handheld's height added as empty space around it in the icon.
    /// </summary>
    public float camHHOffsetPercentage = 0.1f;

    public List<int> extractNumbersFromFiles(List<string> names) {
        // Takes the first run of digits in each name, so "chest_0007_f" gives 7, and removes
        // duplicates. A name with no digits makes int.Parse throw a FormatException.
        return (from spriteName in names select int.Parse(Regex.Match(spriteName, @"\d+").Value)).Distinct().ToList(); 
    }

    public IEnumerator processAllPrefabData() {
        if (!Application.isPlaying) {
            throw new Exception("Please start the player first.");
        }

        List<ItemPrefabData> allPrefabData = prefabDataListAuto.ToList();
        allPrefabData.AddRange(prefabDataListCustom);
        H.print("Processing items: " + allPrefabData.Count);

        int progress = 0;
        foreach (ItemPrefabData ipd in allPrefabData) {
            progress++;
            H.print("Processing item: " + progress);

            // The blueprints are activated on every pass and a frame is awaited before
            // GameObject.Find, because Find only returns active objects.
            blueprints.SetActive(true);
            yield return null;

            GameObject bluePrint = GameObject.Find(ipd.getBlueprintName());
            GameObject copy = Instantiate(bluePrint);
            copy.GetComponent<ItemPrefab>().loadFromItemPrefabData(ipd);

            yield return StartCoroutine(copy.GetComponent<ItemPrefab>().createIconAndSavePrefab());

            yield return null;

            // The clone is destroyed only after its icon-and-prefab coroutine has finished.
            Destroy(copy);
        }
    }
}
