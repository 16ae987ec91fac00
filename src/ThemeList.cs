/*
 * Holds theme textures and button colours set in the inspector, and AddColorList pairs them into
 * ListColorsForTheme in the order Classic, Circle, Hexagon, Glamour, Vintage, so indexes 0 to 4
 * pick a theme.
 */
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine;

[Serializable]
public class ThemeList
{
	public List<Texture2D> Classic;
	public List<Texture2D> Circle;
	public List<Texture2D> Hexagon;
	public List<Texture2D> Glamour;
	public List<Texture2D> Vintage;
	
	public List<Color> ListColorsForClassic;	// Цвета lvlButton
	public List<Color> ListColorsForCircle;
	public List<Color> ListColorsForHexagon;
	public List<Color> ListColorsForGlamour;
	public List<Color> ListColorsForVintage;
	
	public List<AllThemes> ListColorsForTheme = new List<AllThemes>();	// Все темы: Цвета, текстуры
	
	public struct AllThemes
	{
		public List<Color> ColorThemes;
		public List<Texture2D> Texture2DThemes;
		public AllThemes(List<Color> color,List<Texture2D> texture)
		{
			// The items are copied into new lists, so later edits to the source lists do not reach
			// a packed theme.
			ColorThemes = new List<Color>();
			ColorThemes.AddRange(color);
			Texture2DThemes = new List<Texture2D>();
			Texture2DThemes.AddRange(texture);
		}
	}
	public void AddColorList()
	{

		// A second call appends five more entries instead of replacing the first five.
		ListColorsForTheme.Add(new AllThemes(ListColorsForClassic, Classic));
		ListColorsForTheme.Add(new AllThemes(ListColorsForCircle, Circle));
		ListColorsForTheme.Add(new AllThemes(ListColorsForHexagon, Hexagon));
		ListColorsForTheme.Add(new AllThemes(ListColorsForGlamour, Glamour));
		ListColorsForTheme.Add(new AllThemes(ListColorsForVintage, Vintage));

	}
}
