/*
 * Shop window with a preview figure. Activate copies the first unit of clan 0 into unit through
 * Functions.CopyCGU, shows it on body_screen and fills the inventory view with
 * global_windows.sh_objects. Each Update puts a newly selected object onto the preview by writing
 * its index into the matching armor slot. It buys the object on a buy press if money and space
 * allow, then refreshes the description and price labels. Back hides the preview and returns
 * through script_windows.Back().
 */
using UnityEngine;

public class gwn_shop : MonoBehaviour
{
    [SerializeField]
    private gui_button2 button_back;

    [SerializeField]
    private gui_button2 button_buy;

    [SerializeField]
    private gui_inventory inventory;

    [SerializeField]
    private gui_label info;

    [SerializeField]
    private gui_label[] label;

    [SerializeField]
    private global_windows script_windows;

    [SerializeField]
    private sc_info script_info;

    [SerializeField]
    private sc_global_game script_game;

    [SerializeField]
    private sc_language language;

    [SerializeField]
    private sc_body_screen body_screen;

    /// <summary>
    /// The unit drawn on body_screen; Update edits its armor slots to preview the selected object.
    /// </summary>
    public ClassGlobalUnit unit;

    void Start()
    {
        
    }

    void Update()
    {
        button_back.text = language.menu_button.language[language.language].text[2];
        button_buy.text = language.other.language[language.language].text[5];

        if (script_windows.select_object)
        {
            // The object's type picks the armor slot, and that slot's value[0] takes the object
            // index. Example: an object of type 3 at index 17 sets armor[3].value[0] to 17. health
            // is set again before CreateUnit, as in Activate, and the flag is cleared so the
            // preview is rebuilt once per selection.
            unit.armor[script_info.objects[script_windows.object_index].type].value[0] = script_windows.object_index;

            unit.health = 99999;

            body_screen.CreateUnit(unit, true, true, true, true);
            script_windows.select_object = false;
        }

        // Checks run in order. Too little money shows Help(0) and returns from Update for this
        // frame, skipping the label refresh below. A full inventory shows Help(2). Otherwise the
        // item is added and its full price is taken through script_game.AddMoney with a negative
        // amount. Example: money 30 and price 50 gives Help(0).
        if (button_buy.down_pressed && script_windows.object_index > 0)
        {
            if (script_info.money < script_info.objects[script_windows.object_index].price)
            {
                script_windows.Help(0);
                return;
            }
            else if (script_info.inventory.Count >= script_info.max_inventory)
            {
                script_windows.Help(2);
            }
            else
            {
                script_info.AddInventory(script_windows.object_index);
                script_game.AddMoney(-script_info.objects[script_windows.object_index].price, true);
            }
        }

        // Same type-based description as the sale window, except that types outside 0–7 leave the
        // previous text in place.
        if (script_info.objects[script_windows.object_index].type == 0 ||
            script_info.objects[script_windows.object_index].type == 1 ||
            script_info.objects[script_windows.object_index].type == 2)
        {
            info.text = language.object_info.language[language.language].text[0] + " - " +
                        script_info.objects[script_windows.object_index].info[0];
        }
        else if (script_info.objects[script_windows.object_index].type == 3)
        {
            info.text = language.object_info.language[language.language].text[3] + " - " +
                        script_info.objects[script_windows.object_index].info[0] + ".       " +
                        language.object_info.language[language.language].text[4] + " - " +
                        script_info.objects[script_windows.object_index].info[1];
        }
        else if (script_info.objects[script_windows.object_index].type == 4)
        {
            string text = language.object_info.language[language.language].text[5];

            if (script_info.objects[script_windows.object_index].type2 == 2)
                text = language.object_info.language[language.language].text[6];

            info.text = language.object_info.language[language.language].text[1] + " - " +
                        script_info.objects[script_windows.object_index].info[0] + ".       " +
                        language.object_info.language[language.language].text[2] + " - " +
                        script_info.objects[script_windows.object_index].info[1] + " m.        " + text;
        }
        else if (script_info.objects[script_windows.object_index].type == 5)
        {
            info.text = language.object_info.language[language.language].text[1] + " - " +
                        script_info.objects[script_windows.object_index].info[0];
        }
        else if (script_info.objects[script_windows.object_index].type == 6)
        {
            info.text = language.object_info.language[language.language].text[7] + " - " +
                        script_info.objects[script_windows.object_index].info[0];
        }
        else if (script_info.objects[script_windows.object_index].type == 7)
        {
            string text = language.object_info.language[language.language].text[10];

            if (script_info.objects[script_windows.object_index].value[0])
                text = language.object_info.language[language.language].text[9];

            info.text = language.object_info.language[language.language].text[8] + "  " +
                        script_info.objects[script_windows.object_index].info[0] + " % " + text;
        }

        label[0].text = language.object_name.language[language.language].text[script_info.objects[script_windows.object_index].name_index];
        if (script_windows.object_index == 0)
            label[0].text = language.other.language[language.language].text[9];

        label[1].text = language.other.language[language.language].text[4];

        // The full catalogue price is shown here; the sale window shows a quarter of it.
        label[2].text = script_info.objects[script_windows.object_index].price.ToString();

        label[3].text = script_info.money.ToString();

        if (button_back.down_pressed)
        {
            body_screen.gameObject.SetActive(false);

            script_windows.Back();
        }
    }

    public void Activate()
    {
        unit = new ClassGlobalUnit();

        ClassGlobalUnit gu = script_windows.script_info.clan[0].units[0];

        unit = Functions.CopyCGU(gu);

        unit.health = 99999;

        body_screen.gameObject.SetActive(true);
        body_screen.CreateUnit(unit, true, true, true, true);

        inventory.Reset();
        inventory.objects = script_windows.sh_objects;
        inventory.Sort();

        // One row is added on top of items divided by columns. Example: 10 items over 5 columns
        // gives 3 rows.
        inventory.scale.y = (inventory.objects.Count / inventory.scale.x) + 1;

        script_windows.SelectObject(0, inventory.objects, 0);
    }
}
