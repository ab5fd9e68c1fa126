/*
 * On start, builds a mask texture of the current level grid with one square block per cell. A cell
 * is opaque white where GetLattice returns a lattice and transparent where it returns null. The
 * texture is set as this object's Image sprite, and the image is sized to the grid.
 */
using UnityEngine;
using UnityEngine.UI;

public class GroundShadow : MonoBehaviour
{
	/// <summary>
	/// Texture pixels per cell side; latticeSize is the on-screen size of each cell.
	/// </summary>
	public int fineValue = 16;
	public int latticeSize = 128;
	public bool showNullLattice=true;
	public bool outline=true;
	
	void Start ()
	{
		SetShadow(GameController.inter.gameLevel);
	}
	
	public void SetShadow(GameLevel levelMatrix)
	{
		Image image = GetComponent<Image>();

		int xCount = levelMatrix.xCount;
		int yCount = levelMatrix.yCount;
		int xStartIndex = 0;
		int yStartIndex = 0;

		// Adds a one-cell ring by starting indices at -1. An 8 by 6 level becomes 10 by 8 cells,
		// which is a 160 by 128 texture at fineValue 16 and a 1280 by 1024 image at latticeSize
		// 128.
		if (outline)
		{
			xCount += 2;
			yCount += 2;
			xStartIndex = -1;
			yStartIndex = -1;
		}

		// 创建纹理
		Texture2D texture = new Texture2D(xCount * fineValue, yCount * fineValue);

		// 为每个格子设置颜色
		for (int x = 0; x < xCount; x++)
		{
			for (int y = 0; y < yCount; y++)
			{
				Lattice lattice = levelMatrix.GetLattice(x+xStartIndex, y+yStartIndex);
				Color color = Color.white;
				if (lattice == null)
				{
					color = new Color(1f,1f,1f,0f);
				}
				else
				{
					// 如果是有效格子，就设置颜色为白色（或者依据需求设置不同的颜色）
				}
				SetPixel(texture,x, y, color, fineValue);
			}
		}
		
		texture.wrapMode = TextureWrapMode.Repeat;
		texture.filterMode = FilterMode.Bilinear;

		// 应用纹理更改
		texture.Apply();

		// 创建 Sprite
		Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100f);

		image.sprite = sprite;
		Vector2 size = new Vector2(xCount * latticeSize, yCount * latticeSize);
		image.rectTransform.sizeDelta = size;
	}

	/// <summary>
	/// Fills a pixelSize square whose lower-left pixel is cell (x, y) scaled by pixelSize.
	/// </summary>
	void SetPixel(Texture2D texture,int x, int y, Color color, int pixelSize)
	{
		for (int i = 0; i < pixelSize; i++)
		{
			for (int j = 0; j < pixelSize; j++)
			{
				texture.SetPixel(x * pixelSize + i, y * pixelSize + j, color);
			}
		}
	}
}
