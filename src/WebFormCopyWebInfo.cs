/*
 * Copies a site's form definitions and their field rows into a new site, but only when the new
 * site's CopyWebType is Data or Data_WebType. Form types of the old site are inserted first. Each
 * successful insert is recorded in a map from the old form ID to the pair (new copy, old
 * original). The old site's fields are then cloned only if their form is in that map, pointed at
 * the new form, and inserted in one batch. The map must be complete before the field loop runs,
 * because each field's new WebFormTypeId comes from the copy stored there.
 */
using System.Collections.Generic;
using Lanravia.Enum;
using Lanravia.BLL;
using Lanravia.Models;
using Lanravia.DAL;

namespace Lanravia
{
    /// <summary>
    /// WebFormCopyWebInfo
    /// </summary>
    public class WebFormCopyWebInfo : ICopyWebInfo
    {
        /// <summary>
        /// 复制站点数据
        /// </summary>
        /// <param name="newWebInfo"></param>
        /// <param name="oldWebInfo"></param>
        public override void Copy(WebInfo newWebInfo, WebInfo oldWebInfo)
        {
            //排除普通站点
            if (newWebInfo.CopyWebType == CopyWebType.Data || newWebInfo.CopyWebType == CopyWebType.Data_WebType)
            {
                //复制WebFormType表单数据
                IList<WebFormType> dataList = WebFormTypeManager.GetAllList(0, li => li.WebInfoId == oldWebInfo.ID);
                // A site with no forms copies nothing, and its fields are not read at all.
                if (dataList != null && dataList.Count > 0)
                {
                    // Keyed by the old form ID: Key of the pair is the inserted copy and Value is
                    // the source row. Dictionary.Add throws on a repeated key, so each source form
                    // must appear only once in dataList.
                    Dictionary<long, KeyValuePair<WebFormType, WebFormType>> dicData = new Dictionary<long, KeyValuePair<WebFormType, WebFormType>>();
                    foreach (WebFormType itemData in dataList)
                    {
                        WebFormType copyNewData = itemData.CopyToModel(new WebFormType());
                        copyNewData.WebInfoId = newWebInfo.ID;
                        copyNewData.WebInfo = newWebInfo;
                        // Only a positive return counts as success. A form whose insert fails
                        // never enters the map, so its fields are skipped below.
                        if (WebFormTypeServices.Insert(copyNewData) > 0)
                        {
                            dicData.Add(itemData.ID, new KeyValuePair<WebFormType, WebFormType>(copyNewData, itemData));
                        }
                    }
                    //复制WebFormParam表单字段数据
                    IList<WebFormParam> dataParamList = WebFormParamManager.GetAllList(0, li => li.WebFormType.WebInfoId == oldWebInfo.ID);
                    if (dataParamList != null && dataParamList.Count > 0)
                    {
                        List<WebFormParam> dataParamInList = new List<WebFormParam>();
                        foreach (WebFormParam itemParamData in dataParamList)
                        {
                            // A field whose form was not copied is dropped here.
                            if (dicData.ContainsKey(itemParamData.WebFormTypeId))
                            {
                                WebFormParam copyParamNewData = itemParamData.CopyToModel(new WebFormParam());
                                // Takes the form ID from the copy object stored in the map, which
                                // moves the field from the old form to its copy in the new site.
                                copyParamNewData.WebFormTypeId = dicData[itemParamData.WebFormTypeId].Key.ID;
                                copyParamNewData.WebFormType = dicData[itemParamData.WebFormTypeId].Key;
                                dataParamInList.Add(copyParamNewData);
                            }
                        }
                        // Runs once for all fields. If no field belonged to a copied form, the
                        // list passed in is empty.
                        WebFormParamServices.InsertList(dataParamInList);
                    }
                }
            }
        }
    }
}
