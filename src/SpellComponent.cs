/*
 * Shared base for spell components: it stores the type value and spell object, sets the name, and
 * swaps sprites on a scene display object.
 */
using UnityEngine;

[System.Serializable]
public abstract class SpellComponent
{
    public int mySpellTypeValue = 0;

    public Sprite icon;
    public Sprite defaultIcon;
    public Sprite words;
    public GameObject myDisplay;
    public SpellObject mySpellObject;

    public string spellName;

    public SpellComponent(int mySpellTypeValue, SpellObject mySpellObject)
    {
        this.mySpellTypeValue = mySpellTypeValue;
        this.mySpellObject = mySpellObject;
        // SetName is abstract and called from this constructor, so a subclass override runs before
        // the subclass constructor body.
        SetName();
    }

    public void SetDisplayObject()
    {
        // The display object is found by the icon sprite's name up to its first underscore; a name
        // with no underscore makes Substring throw.
        myDisplay = GameObject.Find(icon.name.Substring(0, icon.name.IndexOf('_')));
    }

    public void SetDisplay()
    {
        myDisplay.transform.Find("Icon").GetComponent<SpriteRenderer>().sprite = words;
        myDisplay.GetComponent<SpriteRenderer>().sprite = icon;
    }

    public void ClearDisplay()
    {
        // Looks the display up again if it was never set.
        if(myDisplay == null)
        {
            SetDisplayObject();
        }
        myDisplay.transform.Find("Icon").GetComponent<SpriteRenderer>().sprite = null;
        myDisplay.GetComponent<SpriteRenderer>().sprite = defaultIcon;
    }

    public abstract void InitComponent();

    public abstract void SetName();
}
