<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_manager_SOLLAZO_Term_SOLLAZO_Term_dataview" %>
