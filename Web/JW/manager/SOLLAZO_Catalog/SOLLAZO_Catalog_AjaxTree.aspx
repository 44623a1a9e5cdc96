<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_Catalog_SOLLAZO_Catalog_AjaxTree" %>
