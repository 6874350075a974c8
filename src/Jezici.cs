using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's languages, saved counters, recipes and achievements. Sits on the main camera of
/// Osnova, Kitchen and ConnectDots; the other scripts read its statics and send it messages.
/// </summary>
public class Jezici : MonoBehaviour {

	/// <summary>The scene's texts, each written with the line of its object's name.</summary>
	public TextMesh[] Tekstovi;

	public static int idJezik;
	public static int RemComInt;

	/// <summary>Codes of what was put on the pizza, each followed by ':', e.g. "a01:b02:".</summary>
	public static string delovi_na_pizzi = string.Empty;

	/// <summary>
	/// Recipes 1..9 (0 is unused): codes joined by ':' with no ':' at the end. a spreads, b cheeses,
	/// c meats, d vegetables, e spices, f ketchups, each with the button's two-digit number.
	/// </summary>
	public static string[] pizza_recepti = new string[10] {
		"",
		"a01:b01",
		"a01:b01:e01",
		"a01:b02:c01",
		"a01:b01:d01:d02",
		"a02:b01:c02:d03:e02",
		"a01:b03:c03:d04:d05:e03",
		"a03:b01:c04:d06:d07:e04:f01",
		"a01:b02:c01:c02:d08:d09:e05:f02",
		"a02:b03:c03:d10:d11:d12:e06:f03"
	};

	public static int[] pizza_zvezdice_tot = new int[10];
	/// <summary>The star totals that open recipes 1..9; the first is open from the start.</summary>
	public static int[] otkljucaj_pizza_zvezdice = new int[9] { 0, 3, 8, 15, 25, 40, 60, 85, 115 };
	public static int[] f_otkljucana_pizza = new int[9];

	public static int br_napravljenih_pica, br_nap_pica_pet, br_osvojenih_kupona, br_otkrivenih_sastojaka, f_share_fb, f_share_mg;
	public static string v4vc_amont = "0";

	public static bool f_acivment, f_acivment_bedz;
	public static int int_ach_bedz;

	public static void SnimiBool(string kljuc, bool vrednost)
	{
		PlayerPrefs.SetInt(kljuc, vrednost ? 1 : 0);
	}

	public static bool UcitajBool(string kljuc)
	{
		return PlayerPrefs.GetInt(kljuc, 0) == 1;
	}

	/// <summary>Sum of the saved "zvz_tot1".."zvz_tot9"; fills pizza_zvezdice_tot on the way.</summary>
	public static int SumZvezdice_tot()
	{
		int suma = 0;
		for (int n = 1; n < 10; n++)
		{
			pizza_zvezdice_tot[n] = PlayerPrefs.GetInt("zvz_tot" + n, 0);
			suma += pizza_zvezdice_tot[n];
		}
		return suma;
	}

	void UpdateJezika()
	{
		idJezik = PlayerPrefs.GetInt("Wjezik", 0);
		RemComInt = idJezik;
		br_napravljenih_pica = PlayerPrefs.GetInt("br_napravljenih_pica", 0);
		br_nap_pica_pet = PlayerPrefs.GetInt("br_nap_pica_pet", 0);
		br_osvojenih_kupona = PlayerPrefs.GetInt("br_osvojenih_kupona", 0);
		br_otkrivenih_sastojaka = PlayerPrefs.GetInt("br_otkrivenih_sastojaka", 0);
		f_share_fb = PlayerPrefs.GetInt("f_share_fb", 0);
		f_share_mg = PlayerPrefs.GetInt("f_share_mg", 0);
		int_ach_bedz = PlayerPrefs.GetInt("int_ach_bedz", 0);
		for (int i = 0; i < f_otkljucana_pizza.Length; i++)
			f_otkljucana_pizza[i] = PlayerPrefs.GetInt("f_otkljucana_pizza" + i, 0);
		SumZvezdice_tot();
	}

	void LokalizujCom()
	{
		Lokalizuj(RemComInt);
	}

	/// <summary>
	/// Writes each text with its line from "Jezici/jezik-&lt;jezik&gt;" (lines name=text); a language
	/// without a file of its own takes English. "{0}" is the last video reward's amount.
	/// </summary>
	void Lokalizuj(int jezik)
	{
		idJezik = jezik;
		TextAsset fajl = Resources.Load("Jezici/jezik-" + jezik, typeof(TextAsset)) as TextAsset;
		if (fajl == null)
			fajl = Resources.Load("Jezici/jezik-0", typeof(TextAsset)) as TextAsset;
		Dictionary<string, string> linije = new Dictionary<string, string>();
		foreach (string linija in fajl.text.Split('\n'))
		{
			int znak = linija.IndexOf('=');
			if (znak > 0)
				linije[linija.Substring(0, znak).Trim()] = linija.Substring(znak + 1).TrimEnd('\r');
		}
		if (Tekstovi == null)
			return;
		foreach (TextMesh tekst in Tekstovi)
		{
			string vrednost;
			if (tekst != null && linije.TryGetValue(tekst.name, out vrednost))
				tekst.text = vrednost.Replace("{0}", v4vc_amont);
		}
	}

	void SnimiJezik(int jezik)
	{
		PlayerPrefs.SetInt("Wjezik", jezik);
		idJezik = jezik;
	}

	void DodajElementNaPicu(string kod)
	{
		delovi_na_pizzi = delovi_na_pizzi + kod + ":";
	}

	/// <summary>
	/// The 15 achievements of the trophy strip, in its order. Each newly earned one is saved as
	/// "ach&lt;i&gt;"; every three earned make the next badge.
	/// </summary>
	void TestAcivment()
	{
		f_acivment = false;
		f_acivment_bedz = false;
		bool[] uslovi = new bool[15] {
			br_napravljenih_pica >= 1, br_napravljenih_pica >= 5, br_napravljenih_pica >= 10, br_napravljenih_pica >= 25,
			br_nap_pica_pet >= 1, br_nap_pica_pet >= 5, br_nap_pica_pet >= 10,
			br_osvojenih_kupona >= 5, br_osvojenih_kupona >= 10, br_osvojenih_kupona >= 16,
			br_otkrivenih_sastojaka >= 4, br_otkrivenih_sastojaka >= 7, br_otkrivenih_sastojaka >= 13,
			f_share_fb == 1, f_share_mg == 1
		};
		int osvojeno = 0;
		for (int i = 0; i < uslovi.Length; i++)
		{
			if (uslovi[i] && PlayerPrefs.GetInt("ach" + i, 0) == 0)
			{
				PlayerPrefs.SetInt("ach" + i, 1);
				f_acivment = true;
			}
			if (PlayerPrefs.GetInt("ach" + i, 0) == 1)
				osvojeno++;
		}
		int_ach_bedz = osvojeno / 3;
		if (int_ach_bedz > PlayerPrefs.GetInt("int_ach_bedz", 0))
		{
			PlayerPrefs.SetInt("int_ach_bedz", int_ach_bedz);
			f_acivment_bedz = true;
		}
	}
}
