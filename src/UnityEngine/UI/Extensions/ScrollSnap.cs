/*
 * Snaps a horizontal ScrollRect to whole pages, one per child of its content. Start samples the
 * content's local position at each page by setting the normalized scroll position. Drag events
 * then choose a target page, and Update eases the content toward it, updating the page toggles and
 * the next and previous buttons as it nears. A short swipe that travels far enough moves one page;
 * any other drag settles on the nearest sampled position. Update also keeps a UIDynamicTable
 * pagination strip sized to a UIDynamicTable content.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.UI.Extensions {
    [RequireComponent(typeof(ScrollRect))]
    [AddComponentMenu("UI/Extensions/Horizontal Scroll Snap")]
    public class ScrollSnap : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
        private Transform _screensContainer;

        /// <summary>
        /// Page count, read from the content's child count in Start.
        /// </summary>
        private int _screens = 1;
        /// <summary>
        /// This is 1-based. Start subtracts one, so the default of 1 opens on the first child.
        /// </summary>
        private int _startingScreen = 1;

        /// <summary>
        /// While set, Update counts frames into _fastSwipeCounter; a drag that ends within
        /// _fastSwipeTarget (30) frames can count as a fast swipe.
        /// </summary>
        private bool _fastSwipeTimer = false;
        private int _fastSwipeCounter = 0;
        private int _fastSwipeTarget = 30;

        /// <summary>
        /// Content local positions for each page, in child order; filled once in Start, so pages
        /// added later have no entry.
        /// </summary>
        private List<Vector3> _positions;

        private ScrollRect _scroll_rect;

        /// <summary>
        /// The sampled page position the content is being eased toward.
        /// </summary>
        private Vector3 _lerp_target;

        [Tooltip("The gameobject that contains toggles which suggest pagination. (optional)")]
        public GameObject Pagination;
        [Tooltip("Button to go to the next page. (optional)")]
        public GameObject NextButton;
		[Tooltip("Button to go to the previous page. (optional)")]
        public GameObject PrevButton;

        /// <summary>
        /// While true, Update moves the content toward _lerp_target; any drag clears it.
        /// </summary>
        private bool _lerp;
		
		/// <summary>
		/// The content's right offset as an int, used by CurrentScreen as the full scroll extent.
		/// </summary>
		private int _containerSize;
		
		public float speedElastic = 7.5f;
		public bool UseFastSwipe = true;
		/// <summary>
		/// Minimum horizontal travel, in local units, for a swipe to count as fast.
		/// </summary>
		public int FastSwipeThreshold = 100;

        private Vector3 _startPosition;
        /// <summary>
        /// True between drags, so the first OnDrag of a gesture reruns the begin-drag setup.
        /// </summary>
        private bool _startDrag = true;

        /// <summary>
        /// Page captured at drag start, used by the swipe commands instead of the live page.
        /// </summary>
        private int _currentScreen;
        private bool fastSwipe = false;

        void Start() {
            _scroll_rect = gameObject.GetComponent<ScrollRect>();
            _screensContainer = _scroll_rect.content;

            _screens = _screensContainer.childCount;

            _lerp = false;

            _positions = new List<Vector3>();

            if (_screens > 0) {
                for (int i = 0; i < _screens; i++) {
                    // For 4 pages this samples normalized positions 0, 1/3, 2/3 and 1.
                    _scroll_rect.horizontalNormalizedPosition = (float)i / (float)(_screens - 1);
                    _positions.Add(_screensContainer.localPosition);
                }

            }
            // With the default _startingScreen of 1 this sets 0, the first page.
            _scroll_rect.horizontalNormalizedPosition = (float)(_startingScreen - 1) / (float)(_screens - 1);
      		
      		_containerSize = (int)_screensContainer.gameObject.GetComponent<RectTransform>().offsetMax.x;

            if (Pagination) {
                for (int i = 0; i < Pagination.transform.childCount; i++) {
                    // Copies i so each closure keeps its own page index rather than sharing the
                    // loop variable.
                    int ix = i;
                    var x = Pagination.transform.GetChild(i).GetComponent<BaseUIButtonScript>();
                    // Each pagination child must carry a BaseUIButtonScript.
                    x.onClickAction = (a) => goToScreen(ix);
                }
            }

            ChangeBulletsInfo(CurrentScreen());

            if (NextButton) {
                NextButton.GetComponent<Button>().onClick.AddListener(() => NextScreen());
            }
            if (PrevButton) {
                PrevButton.GetComponent<Button>().onClick.AddListener(() => PreviousScreen());
            }
        }

        void Update() {
            if (_lerp) {
                // Covers speedElastic times deltaTime of the remaining gap each frame, about 12
                // percent at 60 fps with 7.5, so motion slows as it nears the target.
                _screensContainer.localPosition = Vector3.Lerp(_screensContainer.localPosition, _lerp_target, speedElastic * Time.deltaTime);
                if (Vector3.Distance(_screensContainer.localPosition, _lerp_target) < 0.005f) {
                    _lerp = false;
                }
                // Indicators update once within 10 units, before the lerp stops at 0.005.
                if (Vector3.Distance(_screensContainer.localPosition, _lerp_target) < 10f) {
                    ChangeBulletsInfo(CurrentScreen());
                }
            }

            if (_fastSwipeTimer) {
                // Counts frames, not seconds, so the fast-swipe window depends on frame rate.
                _fastSwipeCounter++;
            }

            // Keeps the pagination bullets in step with the content's UIDynamicTable count and
            // rewires click handlers for the new bullets.
            if (Pagination != null && _screensContainer.GetComponent<UIDynamicTable>() != null && Pagination.GetComponent<UIDynamicTable>() != null) {
                if (Pagination.GetComponent<UIDynamicTable>().number != _screensContainer.GetComponent<UIDynamicTable>().number) {
                    Pagination.GetComponent<UIDynamicTable>().number = _screensContainer.GetComponent<UIDynamicTable>().number;
                    Pagination.GetComponent<UIDynamicTable>().refresh();

                    ChangeBulletsInfo(CurrentScreen());

                    for (int i = 0; i < Pagination.transform.childCount; i++) {
                        int ix = i;

                        var x = Pagination.transform.GetChild(i).GetComponent<BaseUIButtonScript>();
                        x.onClickAction = (a) => goToScreen(ix);
                    }
                }
            }           
        }
		
		public void goToScreen(int index){
            if (index != CurrentScreen()) {
				// Clamps after the comparison, so with 4 pages an index of 9 targets page 3.
				index = Mathf.Clamp(index, 0, _screens-1);
                _lerp = true;
                _lerp_target = _positions[index];
                ChangeBulletsInfo(index);
            }
		}

        public void NextScreen() {
            // Uses the live page from CurrentScreen, unlike NextScreenCommand, which uses the page
            // saved at drag start.
            if (CurrentScreen() < _screens - 1) {
                _lerp = true;
                _lerp_target = _positions[CurrentScreen() + 1];
                ChangeBulletsInfo(CurrentScreen() + 1);
            }
        }

        public void PreviousScreen() {

            if (CurrentScreen() > 0) {
                _lerp = true;
                _lerp_target = _positions[CurrentScreen() - 1];
                ChangeBulletsInfo(CurrentScreen() - 1);
            }
        }

        private void NextScreenCommand() {
            if (_currentScreen < _screens - 1) {
                _lerp = true;
                _lerp_target = _positions[_currentScreen + 1];
                ChangeBulletsInfo(_currentScreen + 1);
            }
        }

        private void PrevScreenCommand() {
            if (_currentScreen > 0) {
                _lerp = true;
                _lerp_target = _positions[_currentScreen - 1];
                ChangeBulletsInfo(_currentScreen - 1);
            }
        }

        /// <summary>
        /// Returns Vector3.zero if _positions is empty; on equal distances the earlier page wins.
        /// </summary>
        private Vector3 FindClosestFrom(Vector3 start) {
            Vector3 closest = Vector3.zero;
            float distance = Mathf.Infinity;

            foreach (Vector3 position in _positions) {
                if (Vector3.Distance(start, position) < distance) {

                    distance = Vector3.Distance(start, position);
                    closest = position;
                }
            }

            return closest;
        }

        public int CurrentScreen() {
      		
      		// How far the content has scrolled, taken from its left offset.
      		float absPoz = System.Math.Abs(_screensContainer.gameObject.GetComponent<RectTransform>().offsetMin.x);
      		// Clamping to 1 through _containerSize - 1 keeps the result between 0 and _screens -
      		// 1.
      		absPoz = Mathf.Clamp(absPoz, 1 , (_containerSize-1));

            // Example: _containerSize 3000, 4 pages and a left offset of -1600 give 1600 / 3000 *
            // 4 = 2.13, page 2 after truncation.
            float calc = absPoz / _containerSize * _screens;          
            
            return (int)calc;
        }

        private void ChangeBulletsInfo(int currentScreen) {
            if (Pagination) {
                for (int i = 0; i < Pagination.transform.childCount; i++) {
                    // Each pagination child needs a Toggle; only the current page's toggle is on.
                    Pagination.transform.GetChild(i).GetComponent<Toggle>().isOn = (currentScreen == i);
                }
            }

            if (NextButton) {
                NextButton.GetComponent<Button>().interactable = (currentScreen != _screens - 1);
            }
            if (PrevButton) {
                PrevButton.GetComponent<Button>().interactable = (currentScreen != 0);
            }
			
        }

        /// <summary>
        /// Lays children side by side one screen width apart and sizes each to this object's rect;
        /// with an 800-pixel screen and 3 children they sit at 0, 800 and 1600, and the content's
        /// right offset becomes 1600.
        /// </summary>
        private void DistributePages() {
            int offset = 0;
            int fixedWidth = Screen.width;
            int calc = 0;

            for (int i = 0; i < _screensContainer.transform.childCount; i++) {
                RectTransform child = _screensContainer.transform.GetChild(i).gameObject.GetComponent<RectTransform>();
                calc = offset + (i * fixedWidth);
                child.anchoredPosition = new Vector2(calc, 0f);
                child.sizeDelta = new Vector2(gameObject.GetComponent<RectTransform>().sizeDelta.x, gameObject.GetComponent<RectTransform>().sizeDelta.y);
            }

            int maxOffset = calc + (offset * -1);
            _screensContainer.GetComponent<RectTransform>().offsetMax = new Vector2(maxOffset, 0f);
        }

        public void OnBeginDrag(PointerEventData eventData) {
            // Records where the drag began and restarts the frame counter for fast-swipe
            // detection.
            _startPosition = _screensContainer.localPosition;
            _fastSwipeCounter = 0;
            _fastSwipeTimer = true;

            _currentScreen = CurrentScreen();
        }

        public void OnEndDrag(PointerEventData eventData) {
            _startDrag = true;
            // Nothing snaps unless horizontal scrolling is enabled.
            if (_scroll_rect.horizontal) {
                if (UseFastSwipe) {
                    fastSwipe = false;
                    _fastSwipeTimer = false;
                    // A fast swipe needs both: at most 30 frames and more than FastSwipeThreshold
                    // units of travel.
                    if (_fastSwipeCounter <= _fastSwipeTarget) {
                        if (Math.Abs(_startPosition.x - _screensContainer.localPosition.x) > FastSwipeThreshold) {
                            fastSwipe = true;
                        }
                    }
                    if (fastSwipe) {
                        // Content that moved left, with its start x greater than now, advances to
                        // the next page.
                        if (_startPosition.x - _screensContainer.localPosition.x > 0) {
                            NextScreenCommand();
                        } else {
                            PrevScreenCommand();
                        }
                    } else {
                        _lerp = true;
                        // Otherwise the content snaps to whichever sampled page position is
                        // nearest.
                        _lerp_target = FindClosestFrom(_screensContainer.localPosition);
                    }
                } else {
                    _lerp = true;
                    _lerp_target = FindClosestFrom(_screensContainer.localPosition);
                }
            }
        }

        public void OnDrag(PointerEventData eventData) {
            // Dragging cancels any snap in progress; on the first move of a gesture OnBeginDrag
            // runs again, resetting the start position and the frame counter.
            _lerp = false;
            if (_startDrag) {
                OnBeginDrag(eventData);
                _startDrag = false;
            }
        }


    }
}
