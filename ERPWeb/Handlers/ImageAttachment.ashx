<%@ WebHandler Language="C#" CodeBehind="../src/Handlers/ImageAttachment.ashx.cs" Class="ERPWeb.Handlers.ImageAttachment" %>
