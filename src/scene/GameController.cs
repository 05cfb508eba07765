/*
 * Runs scene navigation as a stack of view states, and at startup wires model listeners and a few
 * UI reactions. The stack starts with a map state under a town state. Every navigation method
 * takes one _transitionIsRunning flag, so only one transition runs at a time: forward and back
 * requests made meanwhile are dropped, while one view update is deferred until the current
 * transition ends. Transitions finish through DoRunTransition, which applies a pending state
 * replacement, runs the deferred update and then clears the flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using drataVio.core;
using drataVio.core.actions;
using drataVio.models;
using drataVio.models.types;
using drataVio.town;
using drataVio.tutorial;
using merc.core.payment;
using prefabs;
using scene.transitions;
using RSG;
using UnityEngine;
using UnityEngine.UI;

namespace scene {
	
public class GameController : MonoBehaviour
{
    [Flags]
    private enum Mode {
		ADD = 1, 
		REPLACE = 2
	}

    public static GameController instance;

    public TownController town;
    public drataVio.map.MapController map;
    public NpcTownController npc;
    public ChallengeTownController challenge;
    public GroupWarTownController groupWar;
    public TransportTownController transport;
    public OutpostTownController outpost;
    public battle.BattleController battle;

    // PVP
    public Button pvpButton;

    public GroupWarCountdown groupWarCountdown;
    public GroupWarStandings groupWarStandings;

    public InfoOverlay infoOverlay;
    public IntroController intro;

    public AView[] views;

    private bool _transitionIsRunning = false;

    /// <summary>
    /// The top of the stack is the current state; ViewBack stops at two entries, so the base map
    /// and town states stay.
    /// </summary>
    public Stack<IViewState> _stateHistory = new Stack<IViewState>();

    /// <summary>
    /// Resolved at the end of Start, so other code can wait until the model listeners are
    /// registered.
    /// </summary>
    public static readonly Promise startPromise;

    public IPaymentController payment;

    /// <summary>
    /// Holds at most one update requested during a transition; a later request overwrites an
    /// earlier one.
    /// </summary>
    private Func<IPromise> UpdateViewDeferred;

    static GameController() {
        startPromise = new Promise();
    }

    void Awake() {
        instance = this;

        foreach (AView v in views)
    		v.Init();

		// Map goes in first, so town is on top and is the starting state; ToggleMap swaps these
		// two.
		_stateHistory.Push(new drataVio.map.MapController.DefaultState());
		_stateHistory.Push(new TownController.DefaultState());

        payment = new merc.core.payment.UnityPaymentController();

        // Make all buttons unfazed by hover events
        // Setting highlighted to normal disables the hover tint on all colour-tint buttons,
        // including inactive ones.
        foreach(Button button in Resources.FindObjectsOfTypeAll<Button>())
        {
            if (button.transition == Selectable.Transition.ColorTint)
            {
                ColorBlock color = button.colors;
                color.highlightedColor = color.normalColor;
                button.colors = color;
            }
        }
    }

	void Start() {
	    ChangeEventSource<User>.Changed += OnUserChanged;
        ChangeEventSource<Town>.Changed += OnTownChanged;
        ChangeEventSource<Map>.Changed += OnMapChanged;
        Models.AddListener(Models.Types.group | Models.Types.all, RefreshGroupWarInfo);

	    Settings.INFO_OVERLAY.Changed += OnInfoOverlayChanged;
	    // Applies the current value once, since Changed fires only on later changes.
	    OnInfoOverlayChanged(Settings.INFO_OVERLAY.IsEnabled());

		startPromise.Resolve();
	}

    private void OnInfoOverlayChanged(bool isEnabled)
    {
        infoOverlay.SetActive(isEnabled);
    }

    #region Model Handling
    private void OnUserChanged()
    {
        HandleFullscreens();
    }

    /// <summary>
    /// Email verification comes before the name screen, so at most one fullscreen is shown per user
    /// change.
    /// </summary>
    private static void HandleFullscreens()
    {
        if (Models.user.needsVerification)
        {
            Fullscreen.Show("verifyEmail");
        }
        else if (string.IsNullOrEmpty(Models.user.name))
        {
            Fullscreen.Show("nameOrLogin");
        }
    }

    private void RefreshGroupWarInfo()
    {
        groupWarCountdown.Refresh();
        groupWarStandings.Refresh();
    }

    private void OnTownChanged()
    {
        Feedback
           .AddTutorialStep(Tutorial.TrainingStep())
           .AddTutorialStep(Tutorial.TelegraphReadyStep())
           .AddTutorialStep(Tutorial.EnergyStep())
           .Show();
    }

    private void OnMapChanged()
    {
        Feedback
           .AddTutorialStep(Tutorial.OutpostAvailableStep())
           .Show();
    }
    #endregion

    [UsedImplicitly]
    public void OnLastViewInstantClick()
    {
        audio.Sound.BUTTON.Play();
        ViewBackInstant();
    }

    public void ViewBackInstant()
    {
        ViewBack(transitions.Transitions.INSTANT);
    }

	// ReSharper disable once UnusedMember.Global
    public void OnLastViewPanClick()
    {
        audio.Sound.BUTTON.Play();
        ViewBackPan();
    }

    public void ViewBackPan()
    {
        ViewBack(transitions.Transitions.PAN);
    }

    /// <summary>
    /// Forward navigation option.
    /// </summary>
    public void NextView(ITransition transition, IViewState target, System.Action customRestoreAction = null)
    {
        AddOrReplaceView(transition, target, Mode.ADD, customRestoreAction);
    }


    /// <summary>
    /// Navigate inside the current view hierarchy.
    /// </summary>
    public void ReplaceView(ITransition transition, IViewState target, System.Action customRestoreAction = null)
    {
        AddOrReplaceView(transition, target, Mode.REPLACE, customRestoreAction);
    }

    public void ViewBack(ITransition transition)
    {
        if(_transitionIsRunning) {
            Debug.LogWarning("ViewBack() is skipped, transitionRunning");
            return;
		}

        if(_stateHistory.Count == 2)
            return;

        _transitionIsRunning = true;

        // Pops the current state as the origin and peeks at the one below as the target, which so
        // becomes current with no done handler.
        DoRunTransition(transition, _stateHistory.Pop(), _stateHistory.Peek());
    }

    public void UpdateView(IViewState updated, params Type[] toUpdate)
    {
        if(_transitionIsRunning)
        {
            // Deferred instead of dropped: DoRunTransition calls it once the running transition
            // ends, and it clears itself when done.
            UpdateViewDeferred = () =>
            {
                return DoUpdateView(updated, toUpdate).Then(() => {
                    UpdateViewDeferred = null;
                });
            };
            return;
        }

        _transitionIsRunning = true;
        // Catch clears the flag and rethrows, so a failed update neither blocks later transitions
        // nor goes unseen.
        DoUpdateView(updated, toUpdate).Catch(ex => { _transitionIsRunning = false; throw ex; })
            .Done(() => _transitionIsRunning = false);
    }

    private void AddOrReplaceView(ITransition transition, IViewState target, Mode mode, System.Action customRestoreAction)
    {
        if(_transitionIsRunning) {
            Debug.LogWarning("AddOrReplaceView(" + target + ", " + mode + ") is skipped, transitionRunning");
            return;
		}

        _transitionIsRunning = true;


        IViewState origin = _stateHistory.Peek();
        // A target of the same type as the current state also replaces it, so opening a second
        // state of one kind does not stack duplicates.
        if (mode == Mode.REPLACE || origin.GetType() == target.GetType())
        {
            _stateHistory.Pop();
        }

        // The restore action sits on the origin and runs once, the next time that state is
        // entered, such as on ViewBack.
        if(customRestoreAction != null)
            origin.SetEnterAction(customRestoreAction);

        // Even in REPLACE mode the popped origin is snapshotted and used as the source; the target
        // is pushed only after the transition succeeds.
        DoRunTransition(transition, origin.MakeSnapshot(), target, () => _stateHistory.Push(target));
    }

    private IPromise DoUpdateView(IViewState updated, Type[] toUpdate) {
		foreach(IViewState s in _stateHistory) {
            // Marks every stacked state of the listed types, so a state lower down is replaced
            // later, when a transition targets it.
            if(toUpdate.Contains(s.GetType())) {
				s.Updated = updated;
			}
		}

		IViewState origin = _stateHistory.Peek();
        
        if(origin.Updated == null)
            return Promise.Resolved();
		
		return ReplaceUpdated(origin);
    }

    private IPromise ReplaceUpdated(IViewState target) {
        // Switches instantly from the state to its replacement, then swaps the top of the stack,
        // which must be that state by then.
        return transitions.Transitions.INSTANT.Run(target, target.Updated)
			.Then(() => { _stateHistory.Pop(); _stateHistory.Push(target.Updated); });
    }

    private void DoRunTransition(ITransition transition, IViewState origin, IViewState target, System.Action doneHandler = null) {
        IPromise promise = transition.Run(origin, target);

        if (doneHandler != null) {
            promise = promise.Then(doneHandler);
        }
		
		if(target.Updated != null) {
			// Runs after the done handler has pushed the target, which the replacement swaps.
			// The inner promise is not returned, so later steps do not wait for this replacement.
			promise = promise.Then(() => { ReplaceUpdated(target); });
		}

        // Looked at when the transition ends, since an update is asked for while it runs.
        promise = promise.Then(() => UpdateViewDeferred != null ? UpdateViewDeferred() : Promise.Resolved());

        // The flag is cleared on a rejection too, which Done then rethrows.
        promise.Catch(ex => { _transitionIsRunning = false; throw ex; }).Done(() => _transitionIsRunning = false);
    }

    [UsedImplicitly]
    public void ToggleMap()
    {
        if (_transitionIsRunning)
            return;

        audio.Sound.BUTTON.Play();

        _transitionIsRunning = true;

        // Swaps the two top states: the current one is snapshotted and put back under the other,
        // so town over map becomes map over town.
        IViewState origin = _stateHistory.Pop().MakeSnapshot();
        IViewState target = _stateHistory.Pop();

        DoRunTransition(transitions.Transitions.INSTANT, origin, target, () =>
        {
            _stateHistory.Push(origin);
            _stateHistory.Push(target);
        });
    }

    public void ShowPvPDetails()
    {
        // Fetches the duel opponent, then branches on whether the returned duel has an active
        // battle.
        new GetDuelOpponent(new ActionButton(pvpButton)).Run(result =>
        {
            if (result.duel.IsBattleActive())
            {
                // there's an active battle available
                battle.ShowBattlePlay(result.duel.GetActiveBattle().battleID);
            }
            else
            { 
                // show pvpDetails page
                Window.Show<PvPDetailsPage>("pvpDetails", wc => wc.UpdateData(result.duel));
            }
        });
    }
}

} // namespace scene
