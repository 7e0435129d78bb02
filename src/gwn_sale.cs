/*
 * Sell window for the player's inventory. Activate points the inventory view at
 * script_info.inventory and selects slot 0. Each Update sells the selected item on a sale press,
 * on any selection while the sale-mode tumbler is on, or sells everything on sell-all, paying a
 * quarter of the catalogue price through script_info.AddMoney. The total earned since Activate is
 * kept in money and shown in label[7]. The rest of Update fills the description and price labels
 * from script_info.objects for object_index, the selection shared through global_windows.
 */
using UnityEngine;

public class gwn_sale : MonoBehaviour
{
    [SerializeField]
    private gui_button2 button_back;

    [SerializeField]
    private gui_button2 button_sale;

    [SerializeField]
    private gui_button2 button_sale_all;

    [SerializeField]
    private gui_tumbler button_sale_mode;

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
    private sc_language language;

    private sc_man_new script_man;

    /// <summary>
    /// Total earned while the window is open; only Activate resets it.
    /// </summary>
    private int money = 0;
	
	void Start()
    {
	
	}
	
	void Update()
    {
        button_back.text = language.menu_button.language[language.language].text[2];

        button_sale.text = language.other.language[language.language].text[7];
        button_sale_all.text = language.gwn_other.language[language.language].text[15];
        button_sale_mode.text = language.gwn_other.language[language.language].text[16];

        // Sell-all is skipped on an empty inventory, so the sound and earnings label only appear
        // when something was sold.
        if (button_sale_all.down_pressed && script_info.inventory.Count > 0)
            SellAll();

        // With the tumbler on, selecting a slot is itself the sale, so items can be sold one after
        // another just by selecting them.
        if (button_sale.down_pressed || (button_sale_mode.pressed && script_windows.select_object))
        {
            // object_index 0 is never sold; it is also the index given a fixed name text further
            // down.
            if (script_windows.object_index > 0)
            {
                script_info.inventory.RemoveAt(script_windows.select_index);
                // The payout and the running tally both use price / 4. Example: a price of 40 pays
                // 10 and adds 10 to money.
                script_info.AddMoney(script_info.objects[script_windows.object_index].price / 4);
                transform.audio.Play();

                money += (int)Mathf.Ceil((script_info.objects[script_windows.object_index].price / 4));

                label[7].text = "+" + money.ToString();
                label[7].enabled = true;

                // Reselects at the same slot index in the now shorter list and clears the
                // selection flag.
                script_windows.SelectObject(0, inventory.objects, script_windows.select_index);
                script_windows.select_object = false;
            }
        }
        // The flag is cleared every frame, sale or not, so a selection made while the tumbler was
        // off cannot sell later when the tumbler is switched on.
        script_windows.select_object = false;

        // The description depends on the object type. Types 0–2 show one value, 3 and 4 show two,
        // 4 adds one of two texts chosen by type2, 5 and 6 show one value each, 7 appends a text
        // chosen by the bool value[0], and any other type empties the text.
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
        else
        {
            info.text = string.Empty;
        }

        label[0].text = language.object_name.language[language.language].text[script_info.objects[script_windows.object_index].name_index];
        if (script_windows.object_index == 0)
            label[0].text = language.other.language[language.language].text[9];

        label[1].text = language.other.language[language.language].text[4];
        label[2].text = language.other.language[language.language].text[8];

        label[5].text = script_info.objects[script_windows.object_index].price.ToString();
        // The sale price shown uses the same quarter that selling pays.
        label[6].text = Mathf.Ceil((script_info.objects[script_windows.object_index].price / 4)).ToString();

        label[4].text = script_info.money.ToString();

        // Back hides the earnings label and turns sale mode off, so the window next opens with
        // sale mode off.
        if (button_back.down_pressed)
        {
            label[7].enabled = false;

            button_sale_mode.pressed = false;

            script_windows.Back();
        }
    }

    /// <summary>
    /// Each inventory entry is an index into script_info.objects, and each one is paid at price /
    /// 4. The sound plays once however many items were sold, then both the view and the list are
    /// emptied.
    /// </summary>
    private void SellAll()
    {
        for (int i = 0; i < script_info.inventory.Count; i++)
        {
            int index = script_info.inventory[i];

            script_info.AddMoney(script_info.objects[index].price / 4);

            money += (int)Mathf.Ceil((script_info.objects[index].price / 4));
        }
        transform.audio.Play();

        label[7].text = "+" + money.ToString();
        label[7].enabled = true;

        inventory.Reset();

        script_info.inventory.Clear();
    }

    public void Activate()
    {
        money = 0;

        inventory.Reset();
        // Rows are max_inventory divided by columns. Example: 20 slots over 5 columns gives 4
        // rows.
        inventory.scale.y = script_info.max_inventory / inventory.scale.x;
        inventory.objects = script_info.inventory;

        script_windows.SelectObject(0, inventory.objects, 0);
    }
}
