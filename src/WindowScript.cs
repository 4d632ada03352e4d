using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Every public method here is an input handler; apart from OnDrag, which EventSystems calls
/// through IDragHandler, none is called inside this class. Most handlers end in a WindowHelper
/// call, and the class keeps no state of its own beyond isMaximized and dragDistance.
/// </summary>
public class WindowScript : MonoBehaviour, IDragHandler {
    /// <summary>
    /// Its x and y are used only as the width and height for the reset-to-default calls, always at
    /// position zero.
    /// </summary>
    public Vector2Int defaultWindowSize; // 인터페이스에서 기본값으로 돌아가기 버튼을 눌렀을 때 사용되는 창 크기
    /// <summary>
    /// The reset paths add or subtract this same value, so an Expand followed by a Restore differs
    /// by twice borderSize. Example: 1936 versus 1904 for x = 16.
    /// </summary>
    public Vector2Int borderSize; // 왼쪽, 위쪽, 오른쪽 여백이 투명으로 된 창을 표시하기 위해 필요한 테두리 크기
    /// <summary>
    /// This flag is the only maximize state the class keeps. Every toggle method flips it with no
    /// check of the real window state, so a change made elsewhere, for example by the OS, leaves it
    /// out of step until the next toggle.
    /// </summary>
    bool isMaximized; // 현재 창의 최대화 여부

    /// <summary>
    /// 선택을 해제하고 창을 숨김
    /// </summary>
    public void DeselectAndResetLayout() {
        // Clearing the selection first means the clicked button does not stay selected after the
        // window action.
        EventSystem.current.SetSelectedGameObject(null);
        WindowHelper.HideWindow();
    }

    /// <summary>
    /// 선택을 해제하고 프로그램을 종료함
    /// </summary>
    public void DeselectAndQuit() {
        EventSystem.current.SetSelectedGameObject(null);
        // Application.Quit has no effect inside the editor, so the only thing seen there is the
        // selection being cleared.
        Application.Quit();
    }

    /// <summary>
    /// 창 스타일을 되돌리고 창 크기를 게임 해상도 - 여백으로 조정함
    /// </summary>
    public void RestoreWindowWithBorder() {
        // This leaves early when the style is off, so calling it twice in a row only changes the
        // style and size once, as long as the SetStyle call turns StyleEnabled off.
        if (!WindowHelper.StyleEnabled)
            return;

        WindowHelper.SetStyle69Off();
        // The size is the screen size minus borderSize. Example: a 1920x1080 screen with
        // borderSize (16,8) gives 1904x1072. If borderSize is larger than the screen, the width or
        // height goes negative.
        WindowHelper.MoveWindowRedraw2(Vector2Int.zero, Screen.width - borderSize.x, Screen.height - borderSize.y);
    }

    /// <summary>
    /// 창 드래그 시 호출할 메서드
    /// </summary>
    /// <param name="data"></param>
    public void DragWindowLayoutOne(PointerEventData data) {
        if (WindowHelper.StyleEnabled)
            return;

        // The delta is added before the dragging check, so an event with dragging false still
        // moves the stored offset. The next event that passes the check then uses the larger
        // total.
        dragDistance += data.delta;
        if (data.dragging) {
            // The accumulated offset is passed as the position and the current screen size as the
            // width and height, so a drag never changes the size passed on.
            WindowHelper.MoveWindowRedraw5(dragDistance, Screen.width, Screen.height);
        }
    }

    /// <summary>
    /// 창을 기본 크기로 조정함
    /// </summary>
    public void ResetToDefaultSizeOne() {
        // The size comes straight from the inspector value defaultWindowSize, and nothing checks
        // it. A zero or negative entry is passed on as it stands.
        WindowHelper.MoveWindowRedraw3(Vector2Int.zero, defaultWindowSize.x, defaultWindowSize.y);
    }

    /// <summary>
    /// 창 스타일을 되돌리고 창 크기를 게임 해상도 - 여백으로 조정함
    /// </summary>
    public void RestoreWindowWithBorderTwo() {
        if (!WindowHelper.StyleEnabled)
            return;

        WindowHelper.SetStyle69Off();
        WindowHelper.MoveWindowNoRedraw2(Vector2Int.zero, Screen.width - borderSize.x, Screen.height - borderSize.y);
    }

    /// <summary>
    /// 창을 기본 크기로 조정함
    /// </summary>
    public void ResetToDefaultSizeTwo() {
        WindowHelper.MoveWindowRedraw1(Vector2Int.zero, defaultWindowSize.x, defaultWindowSize.y);
    }

    /// <summary>
    /// 선택을 해제하고 창을 숨김
    /// </summary>
    public void DeselectAndResetTwo() {
        EventSystem.current.SetSelectedGameObject(null);
        WindowHelper.HideWindow2();
    }

    /// <summary>
    /// 선택을 해제하고 프로그램을 종료함
    /// </summary>
    public void DeselectAndQuitTwo() {
        EventSystem.current.SetSelectedGameObject(null);
        Application.Quit();
    }

    /// <summary>
    /// 창 드래그 시 호출할 메서드
    /// </summary>
    /// <param name="data"></param>
    public void DragWindowLayoutTwo(PointerEventData data) {
        if (WindowHelper.StyleEnabled)
            return;

        dragDistance += data.delta;
        if (data.dragging) {
            WindowHelper.MoveWindowRedraw4(dragDistance, Screen.width, Screen.height);
        }
    }

    /// <summary>
    /// 선택을 해제하고 프로그램을 종료함
    /// </summary>
    public void DeselectAndQuitThree() {
        EventSystem.current.SetSelectedGameObject(null);
        Application.Quit();
    }

    /// <summary>
    /// 선택을 해제하고 프로그램을 종료함
    /// </summary>
    public void DeselectAndQuitFour() {
        EventSystem.current.SetSelectedGameObject(null);
        Application.Quit();
    }

    /// <summary>
    /// 창 스타일을 바꾸고 창 크기를 게임 해상도 + 여백으로 조정함
    /// </summary>
    public void ExpandWindowWithBorder() {
        // The opposite guard to the Restore methods: this runs only while the style is off, so
        // Expand and Restore each act only in their own state.
        if (WindowHelper.StyleEnabled)
            return;

        WindowHelper.SetStyleNeg70On();
        // The size is the screen size plus borderSize. Example: 1920x1080 with (16,8) gives
        // 1936x1088. The position passed is always Vector2Int.zero.
        WindowHelper.MoveWindowRedraw5(Vector2Int.zero, Screen.width + borderSize.x, Screen.height + borderSize.y);
    }

    /// <summary>
    /// 창을 기본 크기로 조정함
    /// </summary>
    public void ResetToDefaultSizeThree() {
        WindowHelper.MoveWindowNoRedraw1(Vector2Int.zero, defaultWindowSize.x, defaultWindowSize.y);
    }

    /// <summary>
    /// 창 상태 전환
    /// </summary>
    public void ToggleStateActionOne() {
        EventSystem.current.SetSelectedGameObject(null);
        if (isMaximized) {
            WindowHelper.RestoreWindow();
        } else {
            WindowHelper.ShowNormal3();
        }
        // The flag flips even though the else branch calls ShowNormal3. The value tracks how many
        // times the method ran, not which call went through.
        isMaximized = !isMaximized;
    }

    /// <summary>
    /// 선택을 해제하고 프로그램을 종료함
    /// </summary>
    public void DeselectAndQuitFive() {
        EventSystem.current.SetSelectedGameObject(null);
        Application.Quit();
    }

    /// <summary>
    /// 창을 기본 크기로 조정함
    /// </summary>
    public void ResetToDefaultSizeFour() {
        WindowHelper.MoveWindowNoRedraw2(Vector2Int.zero, defaultWindowSize.x, defaultWindowSize.y);
    }

    /// <summary>
    /// 창 드래그 시 호출할 메서드
    /// </summary>
    /// <param name="data"></param>
    public void DragWindowLayoutThree(PointerEventData data) {
        if (WindowHelper.StyleEnabled)
            return;

        dragDistance += data.delta;
        if (data.dragging) {
            WindowHelper.MoveWindowNoRedraw2(dragDistance, Screen.width, Screen.height);
        }
    }

    /// <summary>
    /// 창 드래그 시 호출할 메서드
    /// </summary>
    /// <param name="data"></param>
    public void OnDrag(PointerEventData data) {
        // Dragging is ignored whenever WindowHelper.StyleEnabled is true. The Expand methods leave
        // early on that same condition, and the Restore methods run only when it holds.
        if (WindowHelper.StyleEnabled)
            return;

        // This is the one drag handler that the EventSystem calls itself. The other
        // DragWindowLayout methods share the same accumulator, so any of them that is also wired
        // up moves the same total.
        dragDistance += data.delta;
        if (data.dragging) {
            WindowHelper.MoveWindowNoRedraw3(dragDistance, Screen.width, Screen.height);
        }
    }

    /// <summary>
    /// OS에서 게임 창을 최소화시킴
    /// </summary>
    public void OnMinimizeBtnClick() {
        EventSystem.current.SetSelectedGameObject(null);
        WindowHelper.MinimizeWindow2();
    }

    /// <summary>
    /// 창 스타일을 되돌리고 창 크기를 게임 해상도 - 여백으로 조정함
    /// </summary>
    public void RestoreWindowWithBorderThree() {
        if (!WindowHelper.StyleEnabled)
            return;

        WindowHelper.SetStyleNeg10On();
        WindowHelper.MoveWindowNoRedraw3(Vector2Int.zero, Screen.width - borderSize.x, Screen.height - borderSize.y);
    }

    /// <summary>
    /// 창 스타일을 바꾸고 창 크기를 게임 해상도 + 여백으로 조정함
    /// </summary>
    public void ExpandWindowWithBorderTwo() {
        if (WindowHelper.StyleEnabled)
            return;

        WindowHelper.SetStyleNeg91Off();
        WindowHelper.MoveWindowRedraw1(Vector2Int.zero, Screen.width + borderSize.x, Screen.height + borderSize.y);
    }

    /// <summary>
    /// 창 스타일을 바꾸고 창 크기를 게임 해상도 + 여백으로 조정함
    /// </summary>
    public void ExpandWindowWithBorderThree() {
        if (WindowHelper.StyleEnabled)
            return;

        WindowHelper.SetStyleNeg71Off();
        WindowHelper.MoveWindowRedraw1(Vector2Int.zero, Screen.width + borderSize.x, Screen.height + borderSize.y);
    }

    /// <summary>
    /// 창 스타일을 되돌리고 창 크기를 게임 해상도 - 여백으로 조정함
    /// </summary>
    public void RestoreWindowWithBorderFour() {
        if (!WindowHelper.StyleEnabled)
            return;

        WindowHelper.SetStyleNeg73Off();
        WindowHelper.MoveWindowNoRedraw2(Vector2Int.zero, Screen.width - borderSize.x, Screen.height - borderSize.y);
    }

    /// <summary>
    /// 창 테두리를 없애고 창 가로/세로 크기를 게임 해상도 + 여백으로 조정함
    /// </summary>
    public void OnBorderBtnClick() {
        if (WindowHelper.StyleEnabled)
            return;

        WindowHelper.SetStyleBorderlessOn();
        // This gives the same size as the Expand methods, but it changes the style through
        // SetStyleBorderlessOn.
        WindowHelper.MoveWindowNoRedraw3(Vector2Int.zero, Screen.width + borderSize.x, Screen.height + borderSize.y);
    }

    /// <summary>
    /// 창 상태 전환
    /// </summary>
    public void ToggleStateActionTwo() {
        EventSystem.current.SetSelectedGameObject(null);
        if (isMaximized) {
            WindowHelper.ShowWindowCommandNeg85();
        } else {
            WindowHelper.MinimizeNoActivate4();
        }
        isMaximized = !isMaximized;
    }

    /// <summary>
    /// 창 스타일을 되돌리고 창 크기를 게임 해상도 - 여백으로 조정함
    /// </summary>
    public void RestoreWindowWithBorderFive() {
        if (!WindowHelper.StyleEnabled)
            return;

        WindowHelper.SetStyle69Off();
        WindowHelper.MoveWindowRedraw1(Vector2Int.zero, Screen.width - borderSize.x, Screen.height - borderSize.y);
    }

    /// <summary>
    /// 창 스타일을 되돌리고 창 크기를 게임 해상도 - 여백으로 조정함
    /// </summary>
    public void RestoreWindowWithBorderSix() {
        if (!WindowHelper.StyleEnabled)
            return;

        WindowHelper.SetStyleNeg27Off();
        WindowHelper.MoveWindowNoRedraw1(Vector2Int.zero, Screen.width - borderSize.x, Screen.height - borderSize.y);
    }

    /// <summary>
    /// 창 상태 명령 실행
    /// </summary>
    public void ToggleStateActionThree() {
        bool invert = true;

        EventSystem.current.SetSelectedGameObject(null);
        if (isMaximized) {
            WindowHelper.ShowWindowCommandNeg50();
        } else {
            WindowHelper.MinimizeNoActivate5();
        }
        // Comparing with invert, which is true, gives back the opposite of isMaximized, so this
        // line flips the flag, as the toggle methods that use !isMaximized do.
        isMaximized = isMaximized != invert;
    }

    /// <summary>
    /// 창 테두리를 되돌리고 창 가로/세로 크기를 게임 해상도 - 여백으로 조정함
    /// </summary>
    public void OnNoBorderBtnClick() {
        if (!WindowHelper.StyleEnabled)
            return;

        // SetStyleFrameless runs only when StyleEnabled is true, and the window then shrinks by
        // borderSize.
        WindowHelper.SetStyleFrameless();
        WindowHelper.MoveWindowNoRedraw3(Vector2Int.zero, Screen.width - borderSize.x, Screen.height - borderSize.y);
    }

    /// <summary>
    /// 선택을 해제하고 프로그램을 종료함
    /// </summary>
    public void DeselectAndQuitSix() {
        EventSystem.current.SetSelectedGameObject(null);
        Application.Quit();
    }

    /// <summary>
    /// 선택을 해제하고 프로그램을 종료함
    /// </summary>
    public void DeselectAndQuitSeven() {
        EventSystem.current.SetSelectedGameObject(null);
        Application.Quit();
    }

    /// <summary>
    /// 창 스타일을 바꾸고 창 크기를 게임 해상도 + 여백으로 조정함
    /// </summary>
    public void ExpandWindowWithBorderFour() {
        if (WindowHelper.StyleEnabled)
            return;

        WindowHelper.SetStyleNeg27On();
        WindowHelper.MoveWindowRedraw3(Vector2Int.zero, Screen.width + borderSize.x, Screen.height + borderSize.y);
    }

    /// <summary>
    /// 창 드래그 시 호출할 메서드
    /// </summary>
    /// <param name="data"></param>
    public void DragWindowLayoutFour(PointerEventData data) {
        if (WindowHelper.StyleEnabled)
            return;

        dragDistance += data.delta;
        if (data.dragging) {
            WindowHelper.MoveWindowRedraw1(dragDistance, Screen.width, Screen.height);
        }
    }

    /// <summary>
    /// 창 스타일을 바꾸고 창 크기를 게임 해상도 + 여백으로 조정함
    /// </summary>
    public void ExpandWindowWithBorderFive() {
        if (WindowHelper.StyleEnabled)
            return;

        WindowHelper.SetStyleNeg84Off();
        WindowHelper.MoveWindowNoRedraw2(Vector2Int.zero, Screen.width + borderSize.x, Screen.height + borderSize.y);
    }

    /// <summary>
    /// 창을 기본 크기로 조정함
    /// </summary>
    public void ResetToDefaultSizeFive() {
        WindowHelper.MoveWindowNoRedraw4(Vector2Int.zero, defaultWindowSize.x, defaultWindowSize.y);
    }

    /// <summary>
    /// 선택을 해제하고 프로그램을 종료함
    /// </summary>
    public void DeselectAndQuitEight() {
        EventSystem.current.SetSelectedGameObject(null);
        Application.Quit();
    }

    /// <summary>
    /// 창 스타일을 바꾸고 창 크기를 게임 해상도 + 여백으로 조정함
    /// </summary>
    public void ExpandWindowWithBorderSix() {
        if (WindowHelper.StyleEnabled)
            return;

        WindowHelper.SetStyle30On();
        WindowHelper.MoveWindowNoRedraw1(Vector2Int.zero, Screen.width + borderSize.x, Screen.height + borderSize.y);
    }

    /// <summary>
    /// 창 스타일을 바꾸고 창 크기를 게임 해상도 + 여백으로 조정함
    /// </summary>
    public void ExpandWindowWithBorderSeven() {
        if (WindowHelper.StyleEnabled)
            return;

        WindowHelper.SetStyleNeg124Off();
        WindowHelper.MoveWindowNoRedraw4(Vector2Int.zero, Screen.width + borderSize.x, Screen.height + borderSize.y);
    }

    /// <summary>
    /// 창을 기본 크기로 조정함
    /// </summary>
    public void ResetToDefaultSizeSix() {
        WindowHelper.MoveWindowRedraw4(Vector2Int.zero, defaultWindowSize.x, defaultWindowSize.y);
    }

    /// <summary>
    /// 선택을 해제하고 프로그램을 종료함
    /// </summary>
    public void DeselectAndQuitNine() {
        EventSystem.current.SetSelectedGameObject(null);
        Application.Quit();
    }

    /// <summary>
    /// 창을 기본 크기로 조정함
    /// </summary>
    public void ResetToDefaultSizeSeven() {
        WindowHelper.MoveWindowNoRedraw2(Vector2Int.zero, defaultWindowSize.x, defaultWindowSize.y);
    }

    /// <summary>
    /// 창 상태 전환
    /// </summary>
    public void ToggleStateActionFour() {
        EventSystem.current.SetSelectedGameObject(null);
        if (isMaximized) {
            WindowHelper.ShowWindowCommand102();
        } else {
            WindowHelper.ShowNoActivate();
        }
        isMaximized = !isMaximized;
    }

    /// <summary>
    /// 선택을 해제하고 프로그램을 종료함
    /// </summary>
    public void DeselectAndQuitTen() {
        EventSystem.current.SetSelectedGameObject(null);
        Application.Quit();
    }

    /// <summary>
    /// 창을 기본 크기로 조정함
    /// </summary>
    public void ResetWindowSize() {
        WindowHelper.MoveWindowNoRedraw3(Vector2Int.zero, defaultWindowSize.x, defaultWindowSize.y);
    }

    /// <summary>
    /// 창을 기본 크기로 조정함
    /// </summary>
    public void ResetToDefaultSizeEight() {
        WindowHelper.MoveWindowNoRedraw3(Vector2Int.zero, defaultWindowSize.x, defaultWindowSize.y);
    }

    /// <summary>
    /// 창 상태 명령 실행
    /// </summary>
    public void ToggleStateActionFive() {
        bool invert = true;

        EventSystem.current.SetSelectedGameObject(null);
        if (isMaximized) {
            WindowHelper.ShowWindowCommand124();
        } else {
            WindowHelper.ShowNormal3();
        }
        isMaximized = isMaximized != invert;
    }

    /// <summary>
    /// 선택을 해제하고 프로그램을 종료함
    /// </summary>
    public void DeselectAndQuitEleven() {
        EventSystem.current.SetSelectedGameObject(null);
        Application.Quit();
    }

    /// <summary>
    /// 창 스타일을 바꾸고 창 크기를 게임 해상도 + 여백으로 조정함
    /// </summary>
    public void ExpandWindowWithBorderEight() {
        if (WindowHelper.StyleEnabled)
            return;

        WindowHelper.SetStyle47Off();
        WindowHelper.MoveWindowRedraw3(Vector2Int.zero, Screen.width + borderSize.x, Screen.height + borderSize.y);
    }

    /// <summary>
    /// 창 상태 명령 실행
    /// </summary>
    public void ToggleStateActionSix() {
        bool invert = true;

        EventSystem.current.SetSelectedGameObject(null);
        if (isMaximized) {
            WindowHelper.ShowWindowCommandNeg85B();
        } else {
            WindowHelper.MaximizeWindow2();
        }
        isMaximized = isMaximized != invert;
    }

    /// <summary>
    /// 창 스타일을 바꾸고 창 크기를 게임 해상도 + 여백으로 조정함
    /// </summary>
    public void ExpandWindowWithBorderNine() {
        if (WindowHelper.StyleEnabled)
            return;

        WindowHelper.SetStyleNeg91Off();
        WindowHelper.MoveWindowRedraw5(Vector2Int.zero, Screen.width + borderSize.x, Screen.height + borderSize.y);
    }

    /// <summary>
    /// 창 최대화/원래 크기 전환
    /// </summary>
    public void OnMaximizeBtnClick() {
        EventSystem.current.SetSelectedGameObject(null);
        if (isMaximized) {
            WindowHelper.RestoreWindow();
        } else {
            WindowHelper.MaximizeWindow2();
        }
        // Restore is chosen when the flag is set, maximize otherwise. The flag then flips, so the
        // next click takes the other branch.
        isMaximized = !isMaximized;
    }

    /// <summary>
    /// 선택을 해제하고 창을 숨김
    /// </summary>
    public void DeselectAndResetThree() {
        EventSystem.current.SetSelectedGameObject(null);
        WindowHelper.HideWindow2();
    }

    /// <summary>
    /// 프로그램을 종료함
    /// </summary>
    public void OnCloseBtnClick() {
        EventSystem.current.SetSelectedGameObject(null);
        Application.Quit();
    }

    /// <summary>
    /// 창 스타일을 바꾸고 창 크기를 게임 해상도 + 여백으로 조정함
    /// </summary>
    public void ExpandWindowWithBorderTen() {
        if (WindowHelper.StyleEnabled)
            return;

        WindowHelper.SetStyleNeg84Off();
        WindowHelper.MoveWindowNoRedraw2(Vector2Int.zero, Screen.width + borderSize.x, Screen.height + borderSize.y);
    }

    /// <summary>
    /// 창 테두리를 없애고 창 크기를 게임 해상도 + 여백으로 조정함
    /// </summary>
    public void ExpandWindowWithBorderEleven() {
        if (WindowHelper.StyleEnabled)
            return;

        WindowHelper.SetStyleBorderlessOn();
        WindowHelper.MoveWindowNoRedraw2(Vector2Int.zero, Screen.width + borderSize.x, Screen.height + borderSize.y);
    }

    /// <summary>
    /// 창 스타일을 바꾸고 창 크기를 게임 해상도 + 여백으로 조정함
    /// </summary>
    public void ExpandWindowWithBorderTwelve() {
        if (WindowHelper.StyleEnabled)
            return;

        WindowHelper.SetStyleNeg70On();
        WindowHelper.MoveWindowRedraw2(Vector2Int.zero, Screen.width + borderSize.x, Screen.height + borderSize.y);
    }

    /// <summary>
    /// 창 스타일을 되돌리고 창 크기를 게임 해상도 - 여백으로 조정함
    /// </summary>
    public void RestoreWindowWithBorderSeven() {
        if (!WindowHelper.StyleEnabled)
            return;

        WindowHelper.SetStyle105Off();
        WindowHelper.MoveWindowNoRedraw3(Vector2Int.zero, Screen.width - borderSize.x, Screen.height - borderSize.y);
    }

    /// <summary>
    /// 창 스타일을 되돌리고 창 크기를 게임 해상도 - 여백으로 조정함
    /// </summary>
    public void RestoreWindowWithBorderEight() {
        if (!WindowHelper.StyleEnabled)
            return;

        WindowHelper.SetStyleNeg10On();
        WindowHelper.MoveWindowRedraw3(Vector2Int.zero, Screen.width - borderSize.x, Screen.height - borderSize.y);
    }

    /// <summary>
    /// 창 드래그 시 호출할 메서드
    /// </summary>
    /// <param name="data"></param>
    public void DragWindowLayoutFive(PointerEventData data) {
        if (WindowHelper.StyleEnabled)
            return;

        dragDistance += data.delta;
        if (data.dragging) {
            WindowHelper.MoveWindowNoRedraw5(dragDistance, Screen.width, Screen.height);
        }
    }

    /// <summary>
    /// 창 상태 명령 실행
    /// </summary>
    public void ToggleStateActionSeven() {
        bool invert = true;

        EventSystem.current.SetSelectedGameObject(null);
        if (isMaximized) {
            WindowHelper.ShowWindowCommandNeg85B();
        } else {
            WindowHelper.MinimizeNoActivate1();
        }
        isMaximized = isMaximized != invert;
    }

    /// <summary>
    /// 창 드래그 시 호출할 메서드
    /// </summary>
    /// <param name="data"></param>
    public void DragWindowLayoutSix(PointerEventData data) {
        if (WindowHelper.StyleEnabled)
            return;

        dragDistance += data.delta;
        if (data.dragging) {
            WindowHelper.MoveWindowNoRedraw4(dragDistance, Screen.width, Screen.height);
        }
    }

    /// <summary>
    /// 창 스타일을 바꾸고 창 크기를 게임 해상도 + 여백으로 조정함
    /// </summary>
    public void ExpandWindowWithBorderThirteen() {
        if (WindowHelper.StyleEnabled)
            return;

        WindowHelper.SetStyleNeg41On();
        WindowHelper.MoveWindowNoRedraw4(Vector2Int.zero, Screen.width + borderSize.x, Screen.height + borderSize.y);
    }

    /// <summary>
    /// 선택을 해제하고 창을 최대화함
    /// </summary>
    public void DeselectAndResetFour() {
        EventSystem.current.SetSelectedGameObject(null);
        WindowHelper.MaximizeWindow();
    }

    /// <summary>
    /// 창 스타일을 되돌리고 창 크기를 게임 해상도 - 여백으로 조정함
    /// </summary>
    public void RestoreWindowWithBorderNine() {
        if (!WindowHelper.StyleEnabled)
            return;

        WindowHelper.SetStyleNeg10On();
        WindowHelper.MoveWindowNoRedraw4(Vector2Int.zero, Screen.width - borderSize.x, Screen.height - borderSize.y);
    }

    /// <summary>
    /// 선택을 해제하고 프로그램을 종료함
    /// </summary>
    public void DeselectAndQuitTwelve() {
        EventSystem.current.SetSelectedGameObject(null);
        Application.Quit();
    }

    /// <summary>
    /// 선택을 해제하고 창을 최대화함
    /// </summary>
    public void DeselectAndResetFive() {
        EventSystem.current.SetSelectedGameObject(null);
        WindowHelper.MaximizeWindow();
    }

    /// <summary>
    /// 선택을 해제하고 프로그램을 종료함
    /// </summary>
    public void DeselectAndQuitThirteen() {
        EventSystem.current.SetSelectedGameObject(null);
        Application.Quit();
    }

    /// <summary>
    /// 선택을 해제하고 프로그램을 종료함
    /// </summary>
    public void DeselectAndQuitFourteen() {
        EventSystem.current.SetSelectedGameObject(null);
        Application.Quit();
    }

    /// <summary>
    /// 창 상태 명령 실행
    /// </summary>
    public void ToggleStateActionEight() {
        bool invert = true;

        EventSystem.current.SetSelectedGameObject(null);
        if (isMaximized) {
            WindowHelper.ShowWindowCommandNeg101();
        } else {
            WindowHelper.ShowNoActivate();
        }
        isMaximized = isMaximized != invert;
    }

    /// <summary>
    /// 선택을 해제하고 프로그램을 종료함
    /// </summary>
    public void DeselectAndQuitFifteen() {
        EventSystem.current.SetSelectedGameObject(null);
        Application.Quit();
    }

    /// <summary>
    /// 창을 기본 크기로 조정함
    /// </summary>
    public void ResetToDefaultSizeNine() {
        WindowHelper.MoveWindowNoRedraw5(Vector2Int.zero, defaultWindowSize.x, defaultWindowSize.y);
    }

    /// <summary>
    /// 창을 기본 크기로 조정함
    /// </summary>
    public void ResetToDefaultSizeTen() {
        WindowHelper.MoveWindowRedraw3(Vector2Int.zero, defaultWindowSize.x, defaultWindowSize.y);
    }

    /// <summary>
    /// 창 테두리를 되돌리고 창 크기를 게임 해상도 - 여백으로 조정함
    /// </summary>
    public void RestoreWindowWithBorderTen() {
        if (!WindowHelper.StyleEnabled)
            return;

        WindowHelper.SetStyleFrameless();
        WindowHelper.MoveWindowNoRedraw2(Vector2Int.zero, Screen.width - borderSize.x, Screen.height - borderSize.y);
    }

    /// <summary>
    /// 창 상태 명령 실행
    /// </summary>
    public void ToggleStateActionNine() {
        bool invert = true;

        EventSystem.current.SetSelectedGameObject(null);
        if (isMaximized) {
            WindowHelper.ShowWindowCommand60();
        } else {
            WindowHelper.MinimizeNoActivate3();
        }
        isMaximized = isMaximized != invert;
    }
    /// <summary>
    /// Declared here, but this field is shared by every drag handler and by OnDrag. It only grows
    /// by each event's delta and is never reset in this class, so it is the total pointer movement
    /// since the component was created. Example: deltas (3,2) then (-1,4) leave it at (2,6).
    /// </summary>
    private Vector2 dragDistance = Vector2.zero;

    /// <summary>
    /// 선택을 해제하고 창을 최대화함
    /// </summary>
    public void DeselectAndResetSix() {
        EventSystem.current.SetSelectedGameObject(null);
        WindowHelper.MaximizeWindow();
    }

    /// <summary>
    /// 창을 기본 크기로 조정함
    /// </summary>
    public void ResetToDefaultSizeEleven() {
        WindowHelper.MoveWindowRedraw1(Vector2Int.zero, defaultWindowSize.x, defaultWindowSize.y);
    }

    /// <summary>
    /// 선택을 해제하고 프로그램을 종료함
    /// </summary>
    public void DeselectAndQuitSixteen() {
        EventSystem.current.SetSelectedGameObject(null);
        Application.Quit();
    }

    /// <summary>
    /// 선택을 해제하고 창을 최소화 상태로 표시함
    /// </summary>
    public void DeselectAndResetSeven() {
        EventSystem.current.SetSelectedGameObject(null);
        WindowHelper.ShowMinimized4();
    }

    /// <summary>
    /// 선택을 해제하고 창을 최소화 상태로 표시함
    /// </summary>
    public void DeselectAndResetEight() {
        EventSystem.current.SetSelectedGameObject(null);
        WindowHelper.ShowMinimized4();
    }

    /// <summary>
    /// 창 드래그 시 호출할 메서드
    /// </summary>
    /// <param name="data"></param>
    public void DragWindowLayoutSeven(PointerEventData data) {
        if (WindowHelper.StyleEnabled)
            return;

        dragDistance += data.delta;
        if (data.dragging) {
            WindowHelper.MoveWindowRedraw3(dragDistance, Screen.width, Screen.height);
        }
    }

    /// <summary>
    /// 창을 기본 크기로 조정함
    /// </summary>
    public void ResetToDefaultSizeTwelve() {
        WindowHelper.MoveWindowRedraw4(Vector2Int.zero, defaultWindowSize.x, defaultWindowSize.y);
    }

    /// <summary>
    /// 창을 기본 크기로 조정함
    /// </summary>
    public void ResetToDefaultSizeThirteen() {
        WindowHelper.MoveWindowNoRedraw1(Vector2Int.zero, defaultWindowSize.x, defaultWindowSize.y);
    }

    /// <summary>
    /// 창 스타일을 되돌리고 창 크기를 게임 해상도 - 여백으로 조정함
    /// </summary>
    public void RestoreWindowWithBorderEleven() {
        if (!WindowHelper.StyleEnabled)
            return;

        WindowHelper.SetStyle69Off();
        WindowHelper.MoveWindowNoRedraw5(Vector2Int.zero, Screen.width - borderSize.x, Screen.height - borderSize.y);
    }

    /// <summary>
    /// 선택을 해제하고 프로그램을 종료함
    /// </summary>
    public void DeselectAndQuitSeventeen() {
        EventSystem.current.SetSelectedGameObject(null);
        Application.Quit();
    }

    /// <summary>
    /// 창 스타일을 바꾸고 창 크기를 게임 해상도 + 여백으로 조정함
    /// </summary>
    public void ExpandWindowWithBorderFourteen() {
        if (WindowHelper.StyleEnabled)
            return;

        WindowHelper.SetStyleNeg124Off();
        WindowHelper.MoveWindowRedraw1(Vector2Int.zero, Screen.width + borderSize.x, Screen.height + borderSize.y);
    }

    /// <summary>
    /// 창 상태 전환
    /// </summary>
    public void ToggleStateActionTen() {
        EventSystem.current.SetSelectedGameObject(null);
        if (isMaximized) {
            WindowHelper.ShowWindowCommandNeg85();
        } else {
            WindowHelper.MinimizeWindow();
        }
        isMaximized = !isMaximized;
    }

    /// <summary>
    /// 창 상태 전환
    /// </summary>
    public void ToggleStateActionEleven() {
        EventSystem.current.SetSelectedGameObject(null);
        if (isMaximized) {
            WindowHelper.ShowWindowCommand60();
        } else {
            WindowHelper.MinimizeNoActivate1();
        }
        isMaximized = !isMaximized;
    }

    /// <summary>
    /// 창 스타일을 바꾸고 창 크기를 게임 해상도 + 여백으로 조정함
    /// </summary>
    public void ExpandWindowWithBorderFifteen() {
        if (WindowHelper.StyleEnabled)
            return;

        WindowHelper.SetStyleNeg41On();
        WindowHelper.MoveWindowNoRedraw3(Vector2Int.zero, Screen.width + borderSize.x, Screen.height + borderSize.y);
    }

    /// <summary>
    /// 창을 기본 크기로 조정함
    /// </summary>
    public void ResetToDefaultSizeFourteen() {
        WindowHelper.MoveWindowNoRedraw4(Vector2Int.zero, defaultWindowSize.x, defaultWindowSize.y);
    }

    /// <summary>
    /// 창 스타일을 바꾸고 창 크기를 게임 해상도 + 여백으로 조정함
    /// </summary>
    public void ExpandWindowWithBorderSixteen() {
        if (WindowHelper.StyleEnabled)
            return;

        WindowHelper.SetStyleNeg84Off();
        WindowHelper.MoveWindowNoRedraw3(Vector2Int.zero, Screen.width + borderSize.x, Screen.height + borderSize.y);
    }

    /// <summary>
    /// 창 테두리를 되돌리고 창 크기를 게임 해상도 - 여백으로 조정함
    /// </summary>
    public void RestoreWindowWithBorderTwelve() {
        if (!WindowHelper.StyleEnabled)
            return;

        WindowHelper.SetStyleFrameless();
        WindowHelper.MoveWindowNoRedraw3(Vector2Int.zero, Screen.width - borderSize.x, Screen.height - borderSize.y);
    }

    /// <summary>
    /// 창 스타일을 되돌리고 창 크기를 게임 해상도 - 여백으로 조정함
    /// </summary>
    public void RestoreWindowWithBorderThirteen() {
        if (!WindowHelper.StyleEnabled)
            return;

        WindowHelper.SetStyle123On();
        WindowHelper.MoveWindowRedraw5(Vector2Int.zero, Screen.width - borderSize.x, Screen.height - borderSize.y);
    }

    /// <summary>
    /// 창 스타일을 바꾸고 창 크기를 게임 해상도 + 여백으로 조정함
    /// </summary>
    public void ExpandWindowWithBorderSeventeen() {
        if (WindowHelper.StyleEnabled)
            return;

        WindowHelper.SetStyle30On();
        WindowHelper.MoveWindowNoRedraw4(Vector2Int.zero, Screen.width + borderSize.x, Screen.height + borderSize.y);
    }

    /// <summary>
    /// 창 드래그 시 호출할 메서드
    /// </summary>
    /// <param name="data"></param>
    public void DragWindowLayoutEight(PointerEventData data) {
        if (WindowHelper.StyleEnabled)
            return;

        dragDistance += data.delta;
        if (data.dragging) {
            WindowHelper.MoveWindowRedraw1(dragDistance, Screen.width, Screen.height);
        }
    }

    /// <summary>
    /// 창을 기본 크기로 조정함
    /// </summary>
    public void ResetToDefaultSizeFifteen() {
        WindowHelper.MoveWindowRedraw5(Vector2Int.zero, defaultWindowSize.x, defaultWindowSize.y);
    }

    /// <summary>
    /// 선택을 해제하고 창을 숨김
    /// </summary>
    public void DeselectAndResetNine() {
        EventSystem.current.SetSelectedGameObject(null);
        WindowHelper.HideWindow();
    }
}
