// A plain stand-in for the Unity engine's post-processing stack, not the stack itself: only the
// switches that the game's scripts set. Nothing is rendered.
namespace UnityEngine.PostProcessing
{
    public class PostProcessingBehaviour : MonoBehaviour
    {
        public PostProcessingProfile profile;
    }

    public class PostProcessingProfile
    {
        public PostProcessingModel fog = new PostProcessingModel(), antialiasing = new PostProcessingModel(),
            ambientOcclusion = new PostProcessingModel(), motionBlur = new PostProcessingModel(),
            colorGrading = new PostProcessingModel(), grain = new PostProcessingModel(), vignette = new PostProcessingModel();
    }

    public class PostProcessingModel
    {
        public bool enabled;
    }
}
