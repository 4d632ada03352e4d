/*
 * Opens the named popup menu at the mouse position on each right-button press, by handing the menu
 * name and screen coordinates to the shared MenuStripEventSystem instance.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Brabefen.UI.MenuStripUI
{
    public class RightPopMenu : MonoBehaviour
    {
        /// <summary>
        /// 菜单名
        /// </summary>
        public string menuName;
        void Update()
        {
            //鼠标按下，显示菜单
            if (Input.GetMouseButtonDown(1))
            {
                //设置菜单位置
                Vector3 pos = Input.mousePosition;

                //调用管理类中的显示菜单方法
                if (MenuStripEventSystem.instance != null)
                {
                    // pos comes from Input.mousePosition, so it is in screen pixels with z of 0.
                    MenuStripEventSystem.instance.ShowMenu(menuName, pos);
                }
            }
        }

        private void Start()
        {

        }
    }
}
