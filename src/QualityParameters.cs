/*
 * Links two settings dropdowns to saved preferences. Start copies any saved qualityLevel and
 * imageEffectLevel into the dropdowns, applies both, then subscribes so that later picks are saved
 * and applied too. The quality value becomes the QualitySettings level index. The image effect
 * value sets post-processing on every active PostProcessingBehaviour in the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.PostProcessing;

public class QualityParameters : MonoBehaviour
{
    public static QualityParameters instance;
    public Dropdown qualityLevel, imageEffectLevel;

    void Start()
    {
        Debug.Log("Started QualitySettings.");
        instance = this;

        SetBaseValues();
        SetQualityLevel();

        SetImageEffectLevel();

        // Listeners are added after the first apply, so assigning dropdown values in SetBaseValues
        // triggers no handler.
        CreateListeners();
    }

    void CreateListeners()
    {
        qualityLevel.onValueChanged.AddListener(delegate { SetQualityLevel(); });
        imageEffectLevel.onValueChanged.AddListener(delegate { SetImageEffectLevel(); });
    }

    void SetBaseValues()
    {
        if (PlayerPrefs.HasKey("qualityLevel"))
        {
            qualityLevel.value = PlayerPrefs.GetInt("qualityLevel");
        }
        if (PlayerPrefs.HasKey("imageEffectLevel"))
        {
            imageEffectLevel.value = PlayerPrefs.GetInt("imageEffectLevel");
        }
    }

    void SetQualityLevel()
    {
        PlayerPrefs.SetInt("qualityLevel", qualityLevel.value);
        PlayerPrefs.Save();

        // The dropdown index is used directly as the quality level index, so its options must
        // follow the order of the project's quality levels.
        QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("qualityLevel"));
    }

    void SetImageEffectLevel()
    {
        PlayerPrefs.SetInt("imageEffectLevel", imageEffectLevel.value);
        PlayerPrefs.Save();

        PostProcessingBehaviour[] objects = FindObjectsOfType<PostProcessingBehaviour>();

        foreach(PostProcessingBehaviour obj in objects)
        {
            // Everything is turned back on first, so each level only switches effects off from a
            // full baseline; e.g. going from medium to high re-enables the three effects that
            // medium disabled.
            obj.enabled = true;

            obj.profile.fog.enabled = true;
            obj.profile.antialiasing.enabled = true;
            obj.profile.ambientOcclusion.enabled = true;
            obj.profile.motionBlur.enabled = true;
            obj.profile.colorGrading.enabled = true;
            obj.profile.grain.enabled = true;
            obj.profile.vignette.enabled = true;

            // Values other than 0, 1 or 2 leave everything enabled, as high does.
            switch (PlayerPrefs.GetInt("imageEffectLevel"))
            {
                // Low quality
                case 0:
                    obj.enabled = false;
                    break;

                // Medium quality
                case 1:
                    obj.profile.antialiasing.enabled = false;
                    obj.profile.ambientOcclusion.enabled = false;
                    obj.profile.grain.enabled = false;
                    break;

                // High quality
                case 2:
                    obj.enabled = true;
                    break;
            }
        }
    }
}
