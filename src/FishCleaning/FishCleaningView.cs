using UnityEngine;

namespace FishCleaning
{
    /// <summary>
    /// The fish cleaning's view: the current view while it is shown. It gives the fish the
    /// cleaner's knife and ends the cleaning when the fish is clean.
    /// </summary>
    public class FishCleaningView : MonoBehaviour
    {
        [SerializeField] private Cleaner cleaner;
        [SerializeField] private GameObject knifePrefab;
        [SerializeField] private GameObject fishPrefab;

        private void OnEnable()
        {
            GameManager.Instance.ViewManager.View = this;
        }

        /// <summary>
        /// A view set with a fish lays it on the cleaner's table at its start.
        /// </summary>
        private void Start()
        {
            if (fishPrefab)
                cleaner.SetFish(fishPrefab);
        }

        public void CreateKnife()
        {
            cleaner.SetKnife(knifePrefab);
            cleaner.CurrentFish.SetKnife(cleaner.Knife);
        }

        public void CompleteSuccess()
        {
            cleaner.Complete();
        }
    }
}
