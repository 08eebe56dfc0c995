/*
 * A single weapon button. Set stores the weapon for the selection callback, shows its name, and
 * passes the taboo flag to the button, which is tinted grey when the flag is set and white
 * otherwise.
 */
using Model;
using UnityEngine;
using UnityEngine.UI;
using Global.UI;

namespace WeaponStatus.UI
{
    public class AssistantButton : MonoBehaviour
    {
        [SerializeField] private ButtonEvent buttonEvent;
        [SerializeField] private Text uiText;

        public Weapon Weapon { get; private set; }
        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Set(Weapon weapon, bool taboo)
        {
            Weapon = weapon;
            uiText.text = weapon.name;

            buttonEvent.SetTaboo(taboo);
            buttonEvent.SetColor((taboo) ? new Color(0.57f, 0.57f, 0.57f) : Color.white);
        }
    }
}
