/*
 * A profile subpage showing medals 0 to 24, created once in Awake and unlocked according to the
 * displayed user's iteration. RefreshUser re-evaluates which medals are unlocked, and the back
 * button returns to the profile page.
 */
using System.Collections.Generic;
using UnityEngine;
using prefabs;
using drataVio.core;
using drataVio.models;
using scene.audio;

namespace prefabs.profile {
    public class MedalsPageController : AProfilePage {
        public GameObject medalsContainer;
        public Medal medalPrefab;
        public ProfilePagesController _parent;

        List<Medal> _medals;

        void Awake() {
            _medals = new List<Medal>(25);

            // The loop bound is inclusive: 25 medals with ids 0 to 24.
            for(int i = 0; i <= 24; i++) {
                var medal = medalsContainer.AddInstance(medalPrefab);
                medal.SetData(i);
                _medals.Add(medal);
            }

            // Runs inside Awake, so _parent and its user must already be available.
            RefreshMedals();
        }

        public override void RefreshUser() {
            RefreshMedals();
        }

        private void RefreshMedals() {
            foreach(var medal in _medals) {
                // A medal is unlocked when its id is below the iteration; iteration 3 unlocks
                // medals 0, 1 and 2.
                medal.Unlocked(medal.medalID < _parent.user.iteration);
            }
        }

        public void OnBackButtonClick() {
            Sound.BUTTON.Play();
            _parent.ShowProfile();
        }
    }
}
