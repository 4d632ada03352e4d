using UnityEngine;
using UnityEngine.UI;

namespace Brabefen.UI.MenuStripUI
{
    /// <summary>
    /// Example receiver for menu clicks; every handler writes the clicked item's name into
    /// outputText.
    /// </summary>
    public class GetMenuInfo : MonoBehaviour
    {
        /// <summary>
        /// Must be assigned in the Inspector; if left null, any handler throws when a menu item is
        /// clicked.
        /// </summary>
        public Text outputText;

        /// <summary>
        /// 获得菜单按下信息---事件函数5
        /// </summary>
        /// <param name="stripItemData"></param>
        public void ShowItemName5(MenuStripItemData stripItemData)
        {
            // Overwrites earlier text, so only the most recent click is shown; a null
            // stripItemData also throws here.
            outputText.text = stripItemData.name;
        }

        /// <summary>
        /// 获得菜单按下信息---事件函数7
        /// </summary>
        /// <param name="stripItemData"></param>
        public void ShowItemName7(MenuStripItemData stripItemData)
        {
            outputText.text = stripItemData.name;
        }

        /// <summary>
        /// 获得菜单按下信息---事件函数4
        /// </summary>
        /// <param name="stripItemData"></param>
        public void ShowItemName4(MenuStripItemData stripItemData)
        {
            outputText.text = stripItemData.name;
        }

        /// <summary>
        /// 获得菜单按下信息
        /// 方法---事件函数
        /// </summary>
        /// <param name="stripItemData"></param>
        public void GetMenuClickInfo(MenuStripItemData stripItemData)
        {
            // All the handlers here behave identically, so wiring a menu to any of them gives the
            // same output.
            outputText.text = stripItemData.name;
        }

        /// <summary>
        /// 获得菜单按下信息---事件函数1
        /// </summary>
        /// <param name="stripItemData"></param>
        public void ShowItemName1(MenuStripItemData stripItemData)
        {
            outputText.text = stripItemData.name;
        }

        /// <summary>
        /// 获得菜单按下信息---事件函数2
        /// </summary>
        /// <param name="stripItemData"></param>
        public void ShowItemName2(MenuStripItemData stripItemData)
        {
            outputText.text = stripItemData.name;
        }

        /// <summary>
        /// 获得菜单按下信息---事件函数3
        /// </summary>
        /// <param name="stripItemData"></param>
        public void ShowItemName3(MenuStripItemData stripItemData)
        {
            outputText.text = stripItemData.name;
        }

        /// <summary>
        /// 获得菜单按下信息---事件函数6
        /// </summary>
        /// <param name="stripItemData"></param>
        public void ShowItemName6(MenuStripItemData stripItemData)
        {
            outputText.text = stripItemData.name;
        }
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
