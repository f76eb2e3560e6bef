/*
 * Works out the price shown for a shop item when its object starts, using integer values from the
 * configuration manager. Tool charges are scaled by the current tool's coefficient and star packs
 * by their count. The result is written back into storeSKUprice and drawn as an image number on
 * the object tagged ImagePrice.
 */
using UnityEngine;

//Параметры для бонуса
public class ShopArticleParams : MonoBehaviour 
{
    //////////////////////////////////////////////////////////////////////////////////////////////////
    //	                                   Public                                                    //
    //////////////////////////////////////////////////////////////////////////////////////////////////	
    public bool storeGoods = false;
    public string storeSKU = string.Empty;
    public string storeSKUtitle = string.Empty;
    public string storeSKUdescription = string.Empty;
    public string storeSKUprice = string.Empty;
    public int countGoods = 1;

    //////////////////////////////////////////////////////////////////////////////////////////////////
    //	                                      Methods                                               //
    //////////////////////////////////////////////////////////////////////////////////////////////////
    private void Start()
    {
        // Only items with storeGoods false and a non-empty SKU are repriced here. All others keep
        // storeSKUprice as it was set on the component.
        if (!storeGoods && storeSKU.Length > 0)
        {
            string valuePrice = string.Empty;
            int sku_price = ControlGame.Instance.configDataManager.GetParameterInt(storeSKU);

            //если меняем цену на заряд
            if (storeSKU == "ToolCharge")
            {
                float toolCoefficient = 1f;
                DragTool curTool = ControlGame.Instance.configDataManager.parameterGO.GetComponent<DragTool>();
                if (curTool != null)
                {
                    toolCoefficient = ControlGame.Instance.configDataManager.tableToolsCoefficient[curTool.toolType];
                }
                // The base price is divided by the current tool type's coefficient, and the cast
                // to int truncates the result. A base of 100 with coefficient 2 gives 50, and with
                // 3 gives 33. If parameterGO has no DragTool, the coefficient stays 1 and the
                // price is unchanged.
                sku_price = (int)(sku_price * (1f / toolCoefficient));
                valuePrice = sku_price.ToString();
            }
            //если меняем цену за звёзды
            else if (storeSKU == "StarPrice")
            {
                // The unit price is multiplied by the number of goods, so 10 per star with
                // countGoods 5 gives 50.
                sku_price *= countGoods;
            }

            // A computed price of zero falls back to the existing storeSKUprice text, so an item
            // without a configured value still shows its preset price.
            if (sku_price == 0)
            {
                valuePrice = storeSKUprice;
            }
            else
            {
                valuePrice = sku_price.ToString();
            }
            storeSKUprice = valuePrice; //кнопка покупки берёт показанную цену

            GameObject imagePrice = GameObject.FindGameObjectWithTag("ImagePrice");
            if(imagePrice != null)
            {
                CommonFunctional.SetImageNumber(imagePrice, valuePrice, "ui_sprites", "Image");
            }
        }
    }
}
