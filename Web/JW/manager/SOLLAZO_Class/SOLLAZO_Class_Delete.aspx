<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_Class_SOLLAZO_Class_Delete" %>
