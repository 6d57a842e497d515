using UnityEngine;

namespace MobileConsole
{
    /// <summary>
    /// No field has an initializer, so a new search is case-sensitive, hides the hierarchy,
    /// searches by Name and has a null keyword.
    /// </summary>
    class SearchData : Command
    {
        public enum SearchType
        {   // represents search by game object name or tag or Component
            Name = 0,
            Tag = 1,
            Component = 2
        }

        public bool ignoreCase;   // represents whether the search ignores case
        public bool showHierarchy;    // represents show gameobject with parent in name
        public SearchType searchBy;    // represents whether to search by name, tag or component
        public string keyword;    // represents gameobject name or tag to search in hierarchy
    }
}
