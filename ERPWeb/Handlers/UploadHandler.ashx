<%@ WebHandler Language="C#" CodeBehind="../src/Handlers/UploadHandler.ashx.cs" Class="ERPWeb.Handlers.UploadHandler" %>
