/*
 * Models service replies as a status code and message, optionally with a typed payload or a page
 * of items, and turns a JSON reply into the typed result with Newtonsoft.Json.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Windows;

namespace Torvavan.Common
{
    //用于增删改返回类
    public class JsonMsg
    {
        public string Msg { get; set; }
        /// <summary>
        /// Any value above zero counts as success; zero or a negative value means failure.
        /// </summary>
        public int Code { get; set; }
        // 没有set，只读
        public bool Success { get { return Code > 0; } }
    }

    /// <summary>
    /// 服务返回结果（带数据）
    /// </summary>
    public class ServiceResult<T> : JsonMsg
    {
        public T Data { get; set; }
    }

    /// <summary>
    /// 分页结果
    /// </summary>
    public class PagingEntity<T>
    {
        public int Page { get; set; }
        public int PageSize { get; set; }
        public int DataCount { get; set; }
        public List<T> IResult { get; set; }
    }

    /// <summary>
    /// 服务返回的JSON解析
    /// </summary>
    public static class ServiceResultParsing
    {
        public static ServiceResult<T> Convert<T>(string json)
        {
            // Msg, Code and Data are filled from the JSON, while Success has no setter and is
            // worked out from Code.
            return JsonConvert.DeserializeObject<ServiceResult<T>>(json);
        }
    }

}
