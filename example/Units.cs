using UnityEngine;

namespace Example
{
    /// <summary>The unit placeholder: a rig of empty bones with the names sc_man_new.FindBones reads.</summary>
    public static class Units
    {
        /// <summary>bot: "new" sc_bot_new, "old" sc_bot, "solder" sc_bot+sc_solder, "warder" sc_bot+sc_warder, "" none.</summary>
        public static Transform Prefab(string bot)
        {
            GameObject go = Build.Obj("unit");
            go.transform.localScale = Vector3.one * 10;
            Transform abdomen = Bone("abdomen", go.transform, 0.09f);
            Transform spine = Bone("spine", abdomen, 0.02f);
            Bone("point_0", spine, 0.02f);
            Transform thorax = Bone("thorax", spine, 0.03f);
            Bone("head", thorax, 0.03f);
            foreach (string s in new[] { "L", "R" })
            {
                Transform arm = Bone("upperarm." + s, Bone("shoulder." + s, thorax, 0.03f), 0);
                Bone("item." + s, Bone("hand." + s, Bone("forearm." + s, arm, -0.03f), -0.025f), 0);
                Bone("calf." + s, Bone("thigh." + s, abdomen, -0.01f), -0.04f);
            }
            Build.Add<sc_man_new>(go);
            Build.Add<Animator>(go);
            Build.Add<AudioSource>(go);
            Build.Add<UnitController>(go);
            if (bot == "new") Build.Add<sc_bot_new>(go);
            if (bot == "old" || bot == "solder" || bot == "warder") Build.Add<sc_bot>(go);
            if (bot == "solder") Build.Add<sc_solder>(go);
            if (bot == "warder") Build.Add<sc_warder>(go);
            Host.Prefab(go);
            return go.transform;
        }

        static Transform Bone(string name, Transform parent, float up)
        {
            Transform t = Build.Obj(name, parent).transform;
            t.localPosition = new Vector3(0, up, 0);
            return t;
        }
    }

    /// <summary>The placeholder's animation: walks by the direction parameters at 4 m/s and plays each
    /// attack as 0.8 s with the animation events at their times (melee: DefenceEnemy, HitEnemy at 0.4 s,
    /// KickFalse; bow: ActivateArrow at 0.1 s, BowReleaseSound and Shoot at 0.5 s).</summary>
    public class UnitController : MonoBehaviour
    {
        Animator animator;
        float attack = -1;
        int kick, weapon;

        void Update()
        {
            if (animator == null) animator = GetComponent<Animator>();
            if (animator.GetBool("death")) return;
            Vector3 move = new Vector3(animator.GetFloat("direction_bwd"), 0, animator.GetFloat("direction_fwd"));
            transform.position += transform.TransformDirection(move) * 4 * Time.deltaTime;

            int k = animator.GetInteger("kick");
            if (attack < 0 && k != 0)
            {
                attack = 0;
                kick = k;
                weapon = animator.GetInteger("weapon");
                SendMessage("DefenceEnemy");
            }
            else if (attack >= 0 && k == 0)
            {
                attack = -1; // a hit or a raised shield broke off the attack
            }
            if (attack < 0) return;
            float last = attack;
            attack += Time.deltaTime;
            // A blow steps 0.6 m forward before it lands, as the attack animation's root motion does.
            if (weapon == 0 && attack <= 0.4f) transform.position += transform.TransformDirection(Vector3.forward) * 1.5f * Time.deltaTime;
            if (weapon == 0 && At(last, 0.4f)) SendMessage("HitEnemy", kick);
            if (weapon == 1 && At(last, 0.1f)) SendMessage("ActivateArrow");
            if (weapon == 1 && At(last, 0.5f))
            {
                SendMessage("BowReleaseSound");
                SendMessage("Shoot");
            }
            if (At(last, 0.8f))
            {
                attack = -1;
                SendMessage("KickFalse");
            }
        }

        bool At(float last, float t) => last < t && attack >= t;
    }
}
