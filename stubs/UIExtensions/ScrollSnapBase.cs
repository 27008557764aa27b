// Stand-in for UnityEngine.UI.Extensions' ScrollSnapBase, with the static page events the project
// added to it (User_Career, User_Profile, Shop). The lobby's scroll-snap pages are not here, so
// ShowPage(name) plays the part of the user swiping to that page: it raises the page's event.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions
{
    public class ScrollSnapBase : UIBehaviour
    {
        public static event Action User_Career, User_Profile, Shop;

        /// <summary>The user swiped to the page named "User_Career", "User_Profile" or "Shop".</summary>
        public void ShowPage(string page)
        {
            switch (page)
            {
                case "User_Career": User_Career?.Invoke(); break;
                case "User_Profile": User_Profile?.Invoke(); break;
                case "Shop": Shop?.Invoke(); break;
                default: Debug.LogWarning("ScrollSnapBase: no page named " + page); break;
            }
        }
    }
}
