/*
 * Keeps one GraphicRaycaster per UI panel and lets callers choose the single panel that receives
 * pointer raycasts. Start gathers the raycasters assigned in the inspector into a set.
 * enableGraphicsRaycaster maps an enum value to its field, and switchGrpx enables that raycaster
 * and disables every other one in the set. The set is built only in Start, so switching needs
 * Start to have run first. The world map case also turns the bottom tiles raycaster back on, so
 * two raycasters stay live there.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GraphicsRaycastActivator : MonoBehaviour {

    /// <summary>
    /// One value per panel; enableGraphicsRaycaster maps each value to the field of the same name.
    /// </summary>
    public enum GRAPHICSCASTERS
    {
        WORLDMAP,
        BOTTOMTILES,
        LEVELINFOWINDOW,
        OPTIONS,
        INFO,
        SHOPPIXELCOINS,
        SOCIAL,
        STATISTICS,
        WAREHOUSE,
        ARENAINFOWINDOW,
        TUTORIAL,
        HARDMODE,
        INITIALOFFER,
        CHESTWINDOW,
        WINDOWITEMCOMPARE,
        INFOOVERLAYITEMS,
        INFOOVERLAYCHARACTER
    };

    public GraphicRaycaster worldmap, levelinfowindow, options, info, shoppixelcoins, social, statistics, warehouse, arenainfowindow, tutorial, bottomtiles, hardmode, initialoffer, chestwindow, windowitemcompare, infoOverlayItems, infoOverlayCharacter;
    /// <summary>
    /// If several fields refer to the same raycaster, the set holds it once, so it is toggled once
    /// per switch.
    /// </summary>
    HashSet<GraphicRaycaster> graphicRaycasters;
	// Use this for initialization
	void Start ()
    {
        graphicRaycasters = new HashSet<GraphicRaycaster>();
        graphicRaycasters.Add(worldmap);
        graphicRaycasters.Add(levelinfowindow);
        graphicRaycasters.Add(options);
        graphicRaycasters.Add(info);
        graphicRaycasters.Add(shoppixelcoins);
        graphicRaycasters.Add(social);
        graphicRaycasters.Add(statistics);
        graphicRaycasters.Add(warehouse);
        graphicRaycasters.Add(arenainfowindow);
        graphicRaycasters.Add(tutorial);
        graphicRaycasters.Add(bottomtiles);
        graphicRaycasters.Add(hardmode);
        graphicRaycasters.Add(initialoffer);
        graphicRaycasters.Add(chestwindow);
        graphicRaycasters.Add(windowitemcompare);
        graphicRaycasters.Add(infoOverlayCharacter);
        graphicRaycasters.Add(infoOverlayItems);
    }

    /// <summary>
    /// An integer cast to this enum outside its defined values matches no case and changes nothing.
    /// </summary>
    public void enableGraphicsRaycaster(GRAPHICSCASTERS casts)
    {
        switch (casts)
        {
            // The switch also disables bottomtiles along with every other raycaster, so it has to
            // be re-enabled after the call. Reversing these two steps would leave it off.
            case GRAPHICSCASTERS.WORLDMAP: switchGrpx(worldmap); bottomtiles.enabled = true; break;
            case GRAPHICSCASTERS.LEVELINFOWINDOW: switchGrpx(levelinfowindow); break;
            case GRAPHICSCASTERS.OPTIONS: switchGrpx(options); break;
            case GRAPHICSCASTERS.SHOPPIXELCOINS: switchGrpx(shoppixelcoins); break;
            case GRAPHICSCASTERS.SOCIAL: switchGrpx(social); break;
            case GRAPHICSCASTERS.STATISTICS: switchGrpx(statistics); break;
            case GRAPHICSCASTERS.WAREHOUSE: switchGrpx(warehouse); break;
            case GRAPHICSCASTERS.ARENAINFOWINDOW: switchGrpx(arenainfowindow); break;
            case GRAPHICSCASTERS.TUTORIAL: switchGrpx(tutorial); break;
            case GRAPHICSCASTERS.BOTTOMTILES: switchGrpx(bottomtiles); break;
            case GRAPHICSCASTERS.INFO: switchGrpx(info); break;
            case GRAPHICSCASTERS.HARDMODE: switchGrpx(hardmode); break;
            case GRAPHICSCASTERS.INITIALOFFER: switchGrpx(initialoffer); break;
            case GRAPHICSCASTERS.CHESTWINDOW: switchGrpx(chestwindow); break;
            case GRAPHICSCASTERS.WINDOWITEMCOMPARE: switchGrpx(windowitemcompare); break;
            case GRAPHICSCASTERS.INFOOVERLAYITEMS: switchGrpx(infoOverlayItems); break;
            case GRAPHICSCASTERS.INFOOVERLAYCHARACTER: switchGrpx(infoOverlayCharacter); break;
        }
    }

    /// <summary>
    /// Exclusive toggle: after the loop only r is enabled. If r is not in the set, every raycaster
    /// in the set ends up disabled.
    /// </summary>
    private void switchGrpx(GraphicRaycaster r)
    {
        foreach(GraphicRaycaster cast in graphicRaycasters)
        {
            cast.enabled = cast == r ? true : false;
        }
    }
}
