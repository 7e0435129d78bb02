/*
 * Relation table between the clans listed in clan. Each frame, label[u] gets a coloured text for
 * script_info.clan[clan[i]].respect[clan[j]], and both sets of header labels get the clan names.
 */
using UnityEngine;

public class gwn_unions : MonoBehaviour
{
    [SerializeField]
    private gui_button2 button_back;

    [SerializeField]
    private gui_label[] label;

    [SerializeField]
    private gui_label[] lab_clan_0;

    [SerializeField]
    private gui_label[] lab_clan_1;

    [SerializeField]
    private int[] clan;

    [SerializeField]
    private sc_language language;

    [SerializeField]
    private sc_info script_info;

    [SerializeField]
    private global_windows script_windows;

    void Start()
    {
    }

    void Update()
    {
        // i steps through clan for each label. When i passes the end it restarts at 0 and j moves
        // on; if j also passes the end it restarts at 1, not 0. Example with three clans and nine
        // labels: u 0–2 use j 0, u 3–5 use j 1, and u 6–8 use j 2, with i going 0, 1, 2 each time.
        int i = 0;
        int j = 0;

        for (int u = 0; u < label.Length; u++)
        {
            // Cells where a clan meets itself stay blank.
            if (clan[i] == clan[j])
            {
                label[u].text = string.Empty;
            }
            else
            {
                // respect 1 is shown grey, 0 blue and -1 red, each with its own text. Any other
                // value keeps the label's previous text and colour.
                if (script_info.clan[clan[i]].respect[clan[j]] == 1)
                {
                    label[u].gui_style.normal.textColor = Color.gray;
                    label[u].text = language.gwn_other.language[language.language].text[3];
                }
                else if (script_info.clan[clan[i]].respect[clan[j]] == 0)
                {
                    label[u].gui_style.normal.textColor = Color.blue;
                    label[u].text = language.gwn_other.language[language.language].text[4];
                }
                else if (script_info.clan[clan[i]].respect[clan[j]] == -1)
                {
                    label[u].gui_style.normal.textColor = Color.red;
                    label[u].text = language.gwn_other.language[language.language].text[5];
                }
            }

            i++;

            if (i >= clan.Length)
            {
                i = 0; j++;

                if (j >= clan.Length)
                {
                    j = 1;
                }
            }
        }

        for (int u = 0; u < lab_clan_0.Length; u++)
        {
            // Both header sets take the same names, so lab_clan_1 and clan need at least as many
            // entries as lab_clan_0.
            lab_clan_0[u].text = lab_clan_1[u].text = script_info.clan[clan[u]].name;
        }

        if (button_back.down_pressed)
        {
            script_windows.ActivateWindow(false, 0, 0, true);
        }

        button_back.text = language.menu_button.language[language.language].text[2];
    }
}
