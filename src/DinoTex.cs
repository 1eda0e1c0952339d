/*
 * Bakes six species textures at startup, shares them through static fields, and sets the
 * localization language from the system language. Awake moves each *T texture into its static slot
 * and clears the inspector reference. It then copies onto that texture every pixel of the matching
 * *Texture whose alpha is non-zero, so opaque overlay pixels replace the base and transparent ones
 * leave it unchanged. GetText passes lookups through LangSetText to LocalizationText.
 */
using UnityEngine;

public class DinoTex : MonoBehaviour {

    public Texture2D RexTexture;
	public Texture2D RexT;
	public Texture2D TriTexture;
	public Texture2D TriT;
	public Texture2D SpiTexture;
	public Texture2D SpiT;
	public Texture2D SteTexture;
	public Texture2D SteT;
	public Texture2D BraTexture;
	public Texture2D BraT;
	public Texture2D PraTexture;
	public Texture2D PraT;
	
	public static Texture2D RexTex;
	public static Texture2D TriTex;
	public static Texture2D SteTex;
	public static Texture2D SpiTex;	
	public static Texture2D BraTex;
	public static Texture2D PraTex;	

	private GameObject GDino;
	private GameObject GTarget;
	
	public static string DinoName = "Rex";
	

	private string _language = LocalizationText.GetLanguage();

	
	void Awake(){

		// The static field refers to the same Texture2D object, so the pixel writes below change
		// the texture seen by every reader of RexTex and its siblings.
		RexTex = RexT;
		RexT = null;
		TriTex = TriT;
		TriT = null;	
		SpiTex = SpiT;
		SpiT = null;	
		SteTex = SteT;
		SteT = null;	
		BraTex = BraT;
		BraT = null;	
		PraTex = PraT;
		PraT = null;	

		// Overlay pixels are read at the base texture's coordinates, so matching sizes keep the
		// two aligned; GetPixel and SetPixel need readable textures.
		for (int y1 = 0; y1 < RexTex.height; y1+=1)
		{
			for (int x1 = 0; x1 < RexTex.width; x1+=1)
			{

				Color color1 = RexTexture.GetPixel(x1,y1);
				if(color1.a != 0) RexTex.SetPixel(x1,y1, color1);
			}
		}
		// Apply uploads the edited pixels; without it the changes stay in the CPU copy only.
		RexTex.Apply();
		

		for (int y1 = 0; y1 < TriTex.height; y1+=1)
		{
			for (int x1 = 0; x1 < TriTex.width; x1+=1)
			{
				
				Color color1 = TriTexture.GetPixel(x1,y1);
				if(color1.a != 0) TriTex.SetPixel(x1,y1, color1);
			}
		}
		TriTex.Apply();


		for (int y1 = 0; y1 < SpiTex.height; y1+=1)
		{
			for (int x1 = 0; x1 < SpiTex.width; x1+=1)
			{
				
				Color color1 = SpiTexture.GetPixel(x1,y1);
				if(color1.a != 0) SpiTex.SetPixel(x1,y1, color1);
			}
		}
		SpiTex.Apply();


		for (int y1 = 0; y1 < SteTex.height; y1+=1)
		{
			for (int x1 = 0; x1 < SteTex.width; x1+=1)
			{
				
				Color color1 = SteTexture.GetPixel(x1,y1);
				if(color1.a != 0) SteTex.SetPixel(x1,y1, color1);
			}
		}
		SteTex.Apply();


		for (int y1 = 0; y1 < BraTex.height; y1+=1)
		{
			for (int x1 = 0; x1 < BraTex.width; x1+=1)
			{
				
				Color color1 = BraTexture.GetPixel(x1,y1);
				if(color1.a != 0) BraTex.SetPixel(x1,y1, color1);
			}
		}
		BraTex.Apply();


		for (int y1 = 0; y1 < PraTex.height; y1+=1)
		{
			for (int x1 = 0; x1 < PraTex.width; x1+=1)
			{
				
				Color color1 = PraTexture.GetPixel(x1,y1);
				if(color1.a != 0) PraTex.SetPixel(x1,y1, color1);
			}
		}
		PraTex.Apply();
	}


	
	void Start () {

		// Any system language other than Korean, Japanese or Chinese falls back to EN.
		if (Application.systemLanguage.ToString() == "Korean")
		{
			LocalizationText.SetLanguage("KR");
		}
		else if (Application.systemLanguage.ToString() == "Japanese")
		{
			LocalizationText.SetLanguage("JP");
		}
		else if (Application.systemLanguage.ToString() == "Chinese")
		{
			LocalizationText.SetLanguage("CN");
		}
		else
		{
			LocalizationText.SetLanguage("EN");
		}
		
		
		
		//언어가 변경되었는지 체크한다.
		if (LocalizationText.GetLanguage() != _language) {
			_language = LocalizationText.GetLanguage();
		}
	}

	
	//문자를 언어에 맞게 설정한다.
	string LangSetText(string Textval){
		//언어가 변경되었는지 체크한다.
		if (LocalizationText.GetLanguage() != _language) {
			// Refreshes the cached code before the lookup; the returned text comes from
			// LocalizationText alone.
			_language = LocalizationText.GetLanguage();
		}
		
		return LocalizationText.GetText(Textval);
	}

	public string GetText(string tex)
	{
		return LangSetText(tex);
	}
}
