/*
 * Lets the user paint onto the texture of the chosen dinosaur and see the result on the 3D model.
 * Start uses DinoTex.DinoName to pick the model, texture and frame, and gives that one texture
 * object to the GUI texture and to the body and eye renderers. While BrushCam.CK_Touch is set,
 * Update stamps the current brush texture along the pointer path, mixing Pal into the canvas by
 * the brush's alpha. The tool methods switch between the brush, paint and crayon stamp sets, and
 * ChangeBrush cycles through five sizes. CK_Tool, brushSize and Brush have to stay in step, which
 * ToolStart arranges.
 */
using UnityEngine;
using System.IO;

public class Drawing : MonoBehaviour {
	/// <summary>
	/// Screen pixels per texture pixel: 1 on screens up to 720 high, otherwise set in Start; Update
	/// divides pointer positions by it to get texture coordinates.
	/// </summary>
	public static float zoom=1;
	/// <summary>
	/// A stroke may continue only while this is true; leaving the 550*zoom square clears it, and it
	/// is set again on release or on a press inside the canvas.
	/// </summary>
	public static bool CK_Draw = true;
	/// <summary>
	/// Two-digit suffix joined to "Brush", "Paint" or "Crayon" to find the swatch whose Animator
	/// gets "On", e.g. "Brush"+"00" gives "Brush00".
	/// </summary>
	public static string colorNum="00";
	
	private Color color;
	/// <summary>
	/// Current stamp; each pixel's alpha is the weight of Pal over the canvas, and ChangeBrush
	/// picks it from CK_Tool's set and brushSize.
	/// </summary>
	private Texture2D Brush;
	
	public Texture2D Brush00,Brush01,Brush02,Brush03,Brush04;
	public Texture2D Crayon00,Crayon01,Crayon02,Crayon03,Crayon04;
	public Texture2D Paint00,Paint01,Paint02,Paint03,Paint04;
	public GameObject Rex,Tricera,Spino,Stego,Brachio,Parasaur;
	/// <summary>
	/// Size index 0..4 that wraps; it starts at 1 so the ChangeBrush call at the end of Start moves
	/// it to 2.
	/// </summary>
	int brushSize = 1;
	
	UISprite S_Brush,C_Brush,S_Paint,C_Paint,S_Crayon,C_Crayon;
	
	/// <summary>
	/// Screen positions: sPoint is where the last line of stamps ended, ePoint is the current
	/// pointer, oPoint is where the last single stamp went.
	/// </summary>
	Vector2 sPoint,ePoint,oPoint;
	private Texture2D texture;
	Color Pal;
	
	public Texture2D tRex0,tRex1,tTri0,tTri1,tSpi0,tSpi1,tSte0,tSte1,tBra0,tBra1,tPara0,tPara1;
	
	GameObject BrushSet,CrayonSet,PaintSet;
	GameObject DT;
	GameObject RCam;
	
	string L_Size;
	UIPanel BScroll;
	GUITexture Frame;
	UILabel L_Scale;
	/// <summary>
	/// 0 brush, 1 paint, 2 crayon; selects the stamp set in ChangeBrush and the sprite setColor
	/// tints.
	/// </summary>
	int CK_Tool;
	/// <summary>
	/// Set in a frame where a paint or crayon line was stamped, so the single stamp at the pointer
	/// is skipped; cleared at the end of every drawing frame.
	/// </summary>
	bool CK_Drawed;
	void Start () {

		Brush = Brush00;
		CK_Tool = 0;
		
		Pal = Color.black;
		colorNum = "00";
		
		Rex.SetActive(false);
		Tricera.SetActive(false);
		Spino.SetActive(false);
		Stego.SetActive(false);
		Brachio.SetActive(false);
		Parasaur.SetActive(false);
		
		L_Scale = GameObject.Find("L_Scale").GetComponent<UILabel>();
		
		
		Frame = GameObject.Find("Frame").GetComponent<GUITexture>();
		RCam = GameObject.Find("RootCam");
		switch(DinoTex.DinoName)
		{
			case "Rex":
				Rex.SetActive(true);
				
				texture =DinoTex.RexTex;
				Frame.texture = (Texture2D)Instantiate(Resources.Load<Texture2D>("RexF"));
				break;
			case "Tricera":
				Tricera.SetActive(true);

				texture =DinoTex.TriTex;
				Frame.texture = (Texture2D)Instantiate(Resources.Load<Texture2D>("TriceraF"));
				break;
			case "Spino":
				Spino.SetActive(true);

				texture =DinoTex.SpiTex;
				Frame.texture = (Texture2D)Instantiate(Resources.Load<Texture2D>("SpinoF"));
				break;
			case "Stego":
				Stego.SetActive(true);

				texture =DinoTex.SteTex;
				Frame.texture = (Texture2D)Instantiate(Resources.Load<Texture2D>("StegoF"));
				break;
				
			case "Brachio":
				Brachio.SetActive(true);
				
				texture =DinoTex.BraTex;
				Frame.texture = (Texture2D)Instantiate(Resources.Load<Texture2D>("BrachioF"));
				break;
			case "Parasaur":
				Parasaur.SetActive(true);

				texture =DinoTex.PraTex;
				Frame.texture = (Texture2D)Instantiate(Resources.Load<Texture2D>("ParasaurF"));
				break;
		}

		S_Brush = GameObject.Find("S_Brush").GetComponent<UISprite>();
		C_Brush = GameObject.Find("C_Brush").GetComponent<UISprite>();
		S_Paint = GameObject.Find("S_Paint").GetComponent<UISprite>();
		C_Paint = GameObject.Find("C_Paint").GetComponent<UISprite>();
		S_Crayon = GameObject.Find("S_Crayon").GetComponent<UISprite>();
		C_Crayon = GameObject.Find("C_Crayon").GetComponent<UISprite>();
		
		BrushSet = GameObject.Find("BrushSet");
		CrayonSet = GameObject.Find("CrayonSet");
		PaintSet = GameObject.Find("PaintSet");

		BScroll = GameObject.Find("BrushScroll").GetComponent<UIPanel>();
		
		// Runs while all three tool sets are still active, because tag searches find only active
		// objects, so lock objects inside hidden sets would be missed.
		Paid();
		
		// These hides come after the GameObject.Find calls above, which return only active
		// objects.
		CrayonSet.SetActive(false);
		PaintSet.SetActive(false);
		
		S_Brush.color=Color.black;
		// The same texture object goes to the GUI texture and the model's materials, so each
		// SetPixel plus Apply shows in both.
		GetComponent<GUITexture>().texture = texture; 
		GameObject.Find("Body").GetComponent<Renderer>().material.mainTexture = texture;
		GameObject.Find("Eye_L").GetComponent<Renderer>().material.mainTexture = texture;
		GameObject.Find("Eye_R").GetComponent<Renderer>().material.mainTexture = texture;
		
		Pal = Color.black;
		GameObject.Find("Brush00").GetComponent<Animator>().SetBool("On",true);
		if(Screen.height >720)
		{
			// Example: a screen 1080 high gives (1080-208)/512 ≈ 1.70, so the 512 canvas and its
			// frame are drawn about 872 pixels square.
			zoom =(Screen.height-208)/512f;
			GetComponent<GUITexture>().pixelInset = new Rect(0,0,512*zoom,512*zoom);
			Frame. pixelInset = new Rect(0,0,512*zoom,512*zoom);
		}
		else
		{
			zoom = 1;
		}
		
		DT = GameObject.Find("DinoTex");
		GameObject.Find("L_Home").GetComponent<UILabel>().text=DT.GetComponent<DinoTex>().GetText("L_Home");
		L_Size = DT.GetComponent<DinoTex>().GetText("L_Scale");
		GameObject.Find("L_Scale").GetComponent<UILabel>().text=L_Size+"1";
		
		// Moves brushSize from 1 to 2, so drawing starts with Brush02 and the label reads size 3,
		// replacing the "1" set just above.
		ChangeBrush();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(BrushCam.CK_Touch)
		{
			// The 550*zoom square is a margin around the 512*zoom canvas; a drag that leaves it
			// ends the stroke until the button is released.
			if(Input.mousePosition.x <550*zoom && Input.mousePosition.y <550*zoom)//Border out
			{
				if(Input.GetMouseButtonDown(0))
				{
					// A new press restarts the line from here, so no line is drawn from where the
					// previous stroke ended.
					sPoint = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
					if(sPoint.x <= 512*zoom && sPoint.y<=512*zoom)
					{
						CK_Draw = true;
					}
				}
				if(Input.GetMouseButton(0) && CK_Draw)
				{
					ePoint = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
					if(ePoint.x <= 512*zoom && ePoint.y<=512*zoom)
					{
						if(Vector2.Distance(ePoint,sPoint) !=0)
						{
							float distance = Vector2.Distance(sPoint,ePoint);
							// Lines are stamped only for moves longer than a third of the brush
							// width; shorter moves just advance sPoint and rely on the single
							// stamp below.
							if(distance > Brush.width/3f)
							{
								// For paint and crayon, drawing a line suppresses the single stamp
								// this frame; with the brush (tool 0) both happen.
								if(CK_Tool !=0){CK_Drawed = true;}
								// Stamps are spaced a third of the brush width apart: width 30 and
								// distance 35 give stamps at j = 0, 10, 20 and 30.
								for(int j=0; j< distance; j+=(int)(Brush.width/3f))
								{
									float dx = ePoint.x-sPoint.x;
									float dy = ePoint.y-sPoint.y;
									float disRatio = j/distance;
									Vector2 pPoint = new Vector2(sPoint.x +(dx *disRatio), sPoint.y+(dy*disRatio));
									// The point is interpolated in screen pixels, then divided by
									// zoom to land in texture pixels.
									pPoint/=zoom;
									
									for(int y =0; y<Brush.height;y++)
									{
										for(int x =0; x<Brush.height;x++)
										{
											Color pixCol = Brush.GetPixel(x,y);
											if(pixCol.a !=0)
											{
												// Subtracting half the brush size centres the stamp
												// on the point.
												Color Origin = texture.GetPixel( x+(int)pPoint.x - Brush.width/2, y+(int)pPoint.y- Brush.height/2);
												// Each channel is Pal*a + Origin*(1-a): with a =
												// 0.5, a black Pal over white gives 0.5 grey; the
												// stored alpha is the brush alpha.
												Color blended = new Color(Pal.r*pixCol.a + Origin.r*(1-pixCol.a),
																     					Pal.g*pixCol.a + Origin.g*(1-pixCol.a),
																     					Pal.b*pixCol.a + Origin.b*(1-pixCol.a),
																     					pixCol.a);
												texture.SetPixel( x+(int)pPoint.x - Brush.width/2, y+(int)pPoint.y- Brush.height/2, blended);
											}
										}
									}
								}
								// The next frame's line starts where this one ended.
								sPoint = ePoint;
							}
							else
							{
								sPoint = ePoint;
							}
						}
						
						// Stamps once at the pointer when it has moved since the last single
						// stamp, so a tap with no movement still leaves a dot.
						if(Vector2.Distance(ePoint,oPoint) !=0 && CK_Drawed == false)
						{
							Vector2 cPoint = ePoint/zoom;
							for(int y =0; y<Brush.height;y++)
							{
								for(int x =0; x<Brush.height;x++)
								{
									Color pixCol = Brush.GetPixel(x,y);
									if(pixCol.a !=0)	
									{
										Color Origin = texture.GetPixel( x+(int)cPoint.x - Brush.width/2, y+(int)cPoint.y- Brush.height/2);
										Color blended = new Color(Pal.r*pixCol.a + Origin.r*(1-pixCol.a),
														     					Pal.g*pixCol.a + Origin.g*(1-pixCol.a),
														     					Pal.b*pixCol.a + Origin.b*(1-pixCol.a),
														     					pixCol.a);
										texture.SetPixel( x+(int)cPoint.x - Brush.width/2, y+(int)cPoint.y- Brush.height/2, blended);
									}
								}
							}
							oPoint = ePoint;
						}
						// SetPixel changes reach the GPU only on Apply, done once per frame after
						// all stamps.
						texture.Apply();
						CK_Drawed = false;
					}
				}
			}
			else
			{
				CK_Draw = false;
			}
			if(Input.GetMouseButtonUp(0))
			{
				CK_Draw = true;
			}
		}	
	}
	

	/// <summary>
	/// Stores the colour for later stamps and tints the current tool's sprite so the choice shows.
	/// </summary>
	public void setColor(Color ncol)
	{
		Pal = ncol;
		switch(CK_Tool)
		{
			case 0:
			S_Brush.color=Pal;
			break;
			
			case 1:
			S_Paint.color=Pal;
			break;
			
			case 2:
			S_Crayon.color=Pal;
			break;
		}
	}
	
	/// <summary>
	/// Fills the shared texture with white and uploads it, clearing the painting.
	/// </summary>
	public void Reset()
	{
		for(int y = 0; y<texture.height;y++)
		{
			for(int x = 0; x<texture.height;x++)
			{
				texture.SetPixel(x,y,Color.white);
			}
		}
		texture.Apply();
	}
	
	
	/// <summary>
	/// Entry for the size button: advances the size and plays the tap sound.
	/// </summary>
	public void CBrush()
	{
		ChangeBrush();
		Taps();
	}
	
	/// <summary>
	/// Moves brushSize to the next value (4 wraps to 0), picks that stamp from the current tool's
	/// set, sets the indicator to 48+12*size pixels (size 4 gives 96), and shows size+1 on the
	/// label.
	/// </summary>
	void ChangeBrush()
	{
		brushSize++;
		if(brushSize >4)
		{
			brushSize =0;
		}
		
		switch(CK_Tool)
		{
			case 0:
				switch(brushSize)
				{
					case 0:Brush = Brush00;break;
					case 1:Brush = Brush01;break;
					case 2:Brush = Brush02;break;
					case 3:Brush = Brush03;break;
					case 4:Brush = Brush04;break;
				}
				S_Brush.width = 48+12*brushSize;
				S_Brush.height = 48+12*brushSize;
				C_Brush.width = S_Brush.width;
				C_Brush.height = S_Brush.height;
			break;
			
			case 1:
				switch(brushSize)
				{
					case 0:Brush = Paint00;break;
					case 1:Brush = Paint01;break;
					case 2:Brush = Paint02;break;
					case 3:Brush = Paint03;break;
					case 4:Brush = Paint04;break;
				}
				S_Paint.width = 48+12*brushSize;
				S_Paint.height = 48+12*brushSize;
				C_Paint.width = S_Paint.width;
				C_Paint.height = S_Paint.height;
			break;
			
			case 2:
				switch(brushSize)
				{
					case 0:Brush = Crayon00;break;
					case 1:Brush = Crayon01;break;
					case 2:Brush = Crayon02;break;
					case 3:Brush = Crayon03;break;
					case 4:Brush = Crayon04;break;
				}
				S_Crayon.width = 48+12*brushSize;
				S_Crayon.height = 48+12*brushSize;
				C_Crayon.width = S_Crayon.width;
				C_Crayon.height = S_Crayon.height;
			break;
		}
		L_Scale.text = L_Size + (brushSize+1);
	}
		
	/// <summary>
	/// Writes the canvas as Save.png in the folder above Application.dataPath, replacing any
	/// earlier file, and reloads it as a preview one second later.
	/// </summary>
	public void Save()
	{
		byte[] bytes = texture.EncodeToPNG();
		
		File.WriteAllBytes(Application.dataPath+"/../Save.png",bytes);
		Invoke("Load",1);
	}
	
	void Load()
	{
		if(File.Exists(Application.dataPath+"/../Save.png"))
		{
			byte[] bytes = File.ReadAllBytes(Application.dataPath+"/../Save.png");
			// LoadImage resizes the texture to the image it reads, so 128x128 is only a starting
			// size.
			Texture2D tex = new Texture2D(128,128);
			tex.LoadImage(bytes);
			// The preview from an earlier save is destroyed before the new one replaces it.
			Destroy(GameObject.Find("KK").GetComponent<GUITexture>().texture);
			GameObject.Find("KK").GetComponent<GUITexture>().texture = tex;
		}
		else
		{
			Debug.Log("No Files");
		}
	}
	
	/// <summary>
	/// Clears the canvas and plays the tap sound.
	/// </summary>
	void Rex00()
	{
		Reset();
		Taps();
	}
	
	/// <summary>
	/// Lays the first pattern of the current dinosaur over the canvas: pixels with any alpha
	/// replace the canvas pixel, and fully transparent ones keep the painting.
	/// </summary>
	void Rex01()
	{
		Taps();
		switch(DinoTex.DinoName)
		{
			case "Rex":
				for(int y = 0; y<texture.height;y++)
				{
					for(int x = 0; x<texture.height;x++)
					{
						Color pixCol = tRex0.GetPixel(x,y);
						if(pixCol.a !=0)
						{
							texture.SetPixel(x,y,pixCol);
						}
					}
				}
			break;
			case "Tricera":
				for(int y = 0; y<texture.height;y++)
				{
					for(int x = 0; x<texture.height;x++)
					{
						Color pixCol = tTri0.GetPixel(x,y);
						if(pixCol.a !=0)
						{
							texture.SetPixel(x,y,pixCol);
						}
					}
				}
			break;
			case "Spino":
				for(int y = 0; y<texture.height;y++)
				{
					for(int x = 0; x<texture.height;x++)
					{
						Color pixCol = tSpi0.GetPixel(x,y);
						if(pixCol.a !=0)
						{
							texture.SetPixel(x,y,pixCol);
						}
					}
				}
			break;
			case "Stego":
				for(int y = 0; y<texture.height;y++)
				{
					for(int x = 0; x<texture.height;x++)
					{
						Color pixCol = tSte0.GetPixel(x,y);
						if(pixCol.a !=0)
						{
							texture.SetPixel(x,y,pixCol);
						}
					}
				}
			break;
			case "Brachio":
				for(int y = 0; y<texture.height;y++)
				{
					for(int x = 0; x<texture.height;x++)
					{
						Color pixCol = tBra0.GetPixel(x,y);
						if(pixCol.a !=0)
						{
							texture.SetPixel(x,y,pixCol);
						}
					}
				}
			break;
			case "Parasaur":
				for(int y = 0; y<texture.height;y++)
				{
					for(int x = 0; x<texture.height;x++)
					{
						Color pixCol = tPara0.GetPixel(x,y);
						if(pixCol.a !=0)
						{
							texture.SetPixel(x,y,pixCol);
						}
					}
				}
			break;
		}
		texture.Apply();
	}
	
	/// <summary>
	/// Same as Rex01, but with each dinosaur's second pattern.
	/// </summary>
	void Rex02()
	{
		Taps();
		switch(DinoTex.DinoName)
		{
			case "Rex":
				for(int y = 0; y<texture.height;y++)
				{
					for(int x = 0; x<texture.height;x++)
					{
						Color pixCol = tRex1.GetPixel(x,y);
						if(pixCol.a !=0)
						{
							texture.SetPixel(x,y,pixCol);
						}
					}
				}
			break;
			case "Tricera":
				for(int y = 0; y<texture.height;y++)
				{
					for(int x = 0; x<texture.height;x++)
					{
						Color pixCol = tTri1.GetPixel(x,y);
						if(pixCol.a !=0)
						{
							texture.SetPixel(x,y,pixCol);
						}
					}
				}
			break;
			case "Spino":
				for(int y = 0; y<texture.height;y++)
				{
					for(int x = 0; x<texture.height;x++)
					{
						Color pixCol = tSpi1.GetPixel(x,y);
						if(pixCol.a !=0)
						{
							texture.SetPixel(x,y,pixCol);
						}
					}
				}
			break;
			case "Stego":
				for(int y = 0; y<texture.height;y++)
				{
					for(int x = 0; x<texture.height;x++)
					{
						Color pixCol = tSte1.GetPixel(x,y);
						if(pixCol.a !=0)
						{
							texture.SetPixel(x,y,pixCol);
						}
					}
				}
			break;
			case "Brachio":
				for(int y = 0; y<texture.height;y++)
				{
					for(int x = 0; x<texture.height;x++)
					{
						Color pixCol = tBra1.GetPixel(x,y);
						if(pixCol.a !=0)
						{
							texture.SetPixel(x,y,pixCol);
						}
					}
				}
			break;
			case "Parasaur":
				for(int y = 0; y<texture.height;y++)
				{
					for(int x = 0; x<texture.height;x++)
					{
						Color pixCol = tPara1.GetPixel(x,y);
						if(pixCol.a !=0)
						{
							texture.SetPixel(x,y,pixCol);
						}
					}
				}
			break;
		}
		texture.Apply();
	}
	
	
	/// <summary>
	/// Switches to the brush tool. If PlayerPrefs "Paid" is not "Paid", it resets the colour to
	/// black and swatch 00 and moves the swatch scroll panel back to its start.
	/// </summary>
	void Tool00()
	{
		ToolReset();
		Taps();
		BrushSet.SetActive(true);
		CK_Tool = 0;
		if(PlayerPrefs.GetString("Paid") != "Paid")
		{
			Pal=Color.black;
			colorNum = "00";
			BScroll.gameObject.transform.localPosition = new Vector2(364,-38);
			BScroll.clipOffset = new Vector2(0,0);
		}
		S_Brush.color=Pal;
		C_Brush.color = new Color(1,1,1,1);
		GameObject.Find("Brush"+colorNum).GetComponent<Animator>().SetBool("On",true);
		ToolStart();
	}
	
	void Tool01()
	{
		ToolReset();
		Taps();
		PaintSet.SetActive(true);
		CK_Tool = 1;
		if(PlayerPrefs.GetString("Paid") != "Paid")
		{
			Pal=Color.black;
			colorNum = "00";
			BScroll.gameObject.transform.localPosition = new Vector2(364,-38);
			BScroll.clipOffset = new Vector2(0,0);
		}
		S_Paint.color=Pal;
		// Paint and crayon indicators are half transparent, while the brush one is opaque.
		C_Paint.color = new Color(1,1,1,0.5f);
		GameObject.Find("Paint"+colorNum).GetComponent<Animator>().SetBool("On",true);
		ToolStart();
	}
	
	void Tool02()
	{
		ToolReset();
		Taps();
		CrayonSet.SetActive(true);
		CK_Tool = 2;
		if(PlayerPrefs.GetString("Paid") != "Paid")
		{
			Pal=Color.black;
			colorNum = "00";
			BScroll.gameObject.transform.localPosition = new Vector2(364,-38);
			BScroll.clipOffset = new Vector2(0,0);
		}
		S_Crayon.color=Pal;
		C_Crayon.color = new Color(1,1,1,0.5f);
		GameObject.Find("Crayon"+colorNum).GetComponent<Animator>().SetBool("On",true);
		ToolStart();
	}
	
	/// <summary>
	/// Hides all three swatch sets and makes all six indicator sprites fully transparent, so only
	/// the tool chosen next is visible.
	/// </summary>
	void ToolReset()
	{
		BrushSet.SetActive(false);
		CrayonSet.SetActive(false);
		PaintSet.SetActive(false);
		
		S_Brush.color=new Color(1,1,1,0);
		C_Brush.color=new Color(1,1,1,0);
		S_Paint.color=new Color(1,1,1,0);
		C_Paint.color=new Color(1,1,1,0);
		S_Crayon.color=new Color(1,1,1,0);
		C_Crayon.color=new Color(1,1,1,0);
	}
	
	/// <summary>
	/// Steps brushSize back so ChangeBrush's increment restores it: size 0 becomes 4 and then 0
	/// again, with the stamp now from the new tool's set; Paid then removes locks in the newly
	/// shown set.
	/// </summary>
	void ToolStart()
	{
		brushSize--;
		if(brushSize <0)
		{
			brushSize = 4;
		}
		ChangeBrush();
		Paid();
	}
	
	/// <summary>
	/// When PlayerPrefs "Paid" equals "Paid", destroys every active object tagged "Lock".
	/// </summary>
	public void Paid()
	{
		if(PlayerPrefs.GetString("Paid") =="Paid")
		{
			if(GameObject.FindGameObjectWithTag("Lock"))
			{
				GameObject[] DestPart = GameObject.FindGameObjectsWithTag("Lock");
				for(int i=0;i<DestPart.Length;i++)
				{
					Destroy(DestPart[i]);
				}
			}
		}
	}
	
	/// <summary>
	/// Plays the tap sound through the BrushCam on RootCam.
	/// </summary>
	void Taps()
	{
		RCam.GetComponent<BrushCam>().TapSound();
	}
}
