<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_TestItem_SOLLAZO_TestItem_Delete" %>
