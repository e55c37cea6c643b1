/*
 * Generic result base that pairs Errors and Success flags and an error message with a typed Data
 * payload. ErrorMessage defaults to null, not an empty string.
 */
using System.ComponentModel.DataAnnotations;

using CropRecordsPCL.Enums;
using CropRecordsPCL.Models;
using Newtonsoft.Json;

namespace CropRecordsPCL.ServerConnection;

public abstract class BaseResultDTO<T>
{
    public bool Errors { get; set; }

    public bool Success { get; set; }
    public string ErrorMessage { get; set; } = null;

    public T Data { get; set; }
}
