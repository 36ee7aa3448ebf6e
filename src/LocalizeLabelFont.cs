/*
 * Swaps a label's bitmap font for FontManager's locale font each time the label is enabled,
 * provided a GameController exists. init remembers the label's current font name and asks
 * FontManager to load that font. setLocaleFont then applies the locale font or, when there is
 * none, restores the remembered font if FontManager has it loaded.
 */
using UnityEngine;

public class LocalizeLabelFont : MonoBehaviour
{
	private UILabel label;

	private UIFont font;

	private string initialFontName;

	private void Awake()
	{
	}

	private void OnEnable()
	{
		if (MonoSingleton<GameController>.Instance != null)
		{
			init();
		}
	}

	private void init()
	{
		label = GetComponent<UILabel>();
		if (!(label == null))
		{
			font = label.bitmapFont;
			if (!(font == null))
			{
				initialFontName = font.name;
				MonoSingleton<FontManager>.Instance.loadFont(font.name);
				setLocaleFont();
			}
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void setLocaleFont()
	{
		UIFont localeFont = MonoSingleton<FontManager>.Instance.getLocaleFont();
		if (localeFont == null)
		{
			if (label.bitmapFont.name != initialFontName)
			{
				UIFont loadedFont = MonoSingleton<FontManager>.Instance.getLoadedFont(initialFontName);
				if (!(loadedFont == null))
				{
					setFont(loadedFont);
				}
			}
		}
		else if (localeFont != font && localeFont != null)
		{
			setFont(localeFont);
		}
	}

	public void setFont(UIFont uiFont)
	{
		// All three font fields are cleared before the new font is assigned, then anchors and text
		// layout are rebuilt for it.
		label.ambigiousFont = null;
		label.trueTypeFont = null;
		label.bitmapFont = null;
		label.bitmapFont = uiFont;
		label.ambigiousFont = uiFont;
		label.UpdateAnchors();
		label.UpdateNGUIText();
	}
}
