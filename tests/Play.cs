using System.Linq;
using UnityEngine;

/// <summary>Longer plays that several tests share: a dough made, a pizza baked, a coupon dragged, a dot picture played.</summary>
public static class Play
{
    /// <summary>Opens the first recipe, takes the bowl, then puts each shelf ingredient on the table and into the bowl (the mixer is left).</summary>
    public static void MakeDough(Game g)
    {
        g.Do("wait 0.3", "tap eTabla2", "tap Sina_Cinija");
        foreach (string s in new[] { "Sina_Brasno", "Sina_Kvasac", "Sina_Secer", "Sina_So", "Sina_Ulje", "Sina_Voda" })
            g.Do("tap " + s, "tap " + s, "wait 1.7");
    }

    /// <summary>Opens the first recipe, skips to the dough, puts the given toppings on it and bakes it to the rating.</summary>
    public static void Bake(Game g, bool stopInTime = true, params string[] toppings)
    {
        g.Do("wait 0.3", "tap eTabla2", "tap Skip", "wait 1.5");
        int n = 0;
        foreach (string t in toppings)
        {
            string panel = t.Split('/')[0];
            string category = new[] { "Premazi_kat", "Sirevi_kat", "Meso_kat", "Povrce_kat", "Zacini_kat", "Kecap_kat" }[panel[5] - '0'];
            g.Do("tap goMeniBack", "tap " + category, "tap " + t);
            if (panel != "Pizza0") g.Do("tap " + g.At("Ploca", -40 + 20 * n++, 30));
        }
        g.Do("tap RernaBtn", stopInTime ? "wait 6" : "wait 2", "tap RernaStop", "wait 1");
    }

    /// <summary>The first recipe as it is written: a spread and a cheese.</summary>
    public static void BakePerfect(Game g) => Bake(g, true, "Pizza0/01", "Pizza1/01");

    /// <summary>Drags the coupon of an item on the belt (paging to it first) onto a screen point, the item's by default.</summary>
    public static GameObject DragCoupon(Game g, GameObject item, string to = null)
    {
        GameObject coupon = g.Obj("c" + item.name);
        for (int i = 0; i < 2 && Camera.main.WorldToScreenPoint(coupon.transform.position).x > Screen.width; i++) g.Do("tap btnMoveRight");
        for (int i = 0; i < 2 && Camera.main.WorldToScreenPoint(coupon.transform.position).x < 0; i++) g.Do("tap btnMoveLeft");
        g.Do("down c" + item.name, "move " + (to ?? g.At(item.name)), "up");
        return coupon;
    }

    public static GameObject[] Items() => GameObject.FindGameObjectsWithTag("item").OrderByDescending(i => i.transform.position.x).ToArray();

    /// <summary>Taps the dots of the picture in play in order; returns how many lines it drew.</summary>
    public static int PlayPicture(Game g)
    {
        int dots = GameObject.FindGameObjectsWithTag("Tacka").Length;
        for (int i = 1; i <= dots; i++) g.Do("tap Point" + i);
        return g.All("linija").Count;
    }
}
